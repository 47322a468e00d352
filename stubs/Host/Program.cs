// Stand-in for the Android host's start: `dotnet run --project stubs/Host -- [--flavour nhc247|patient] [--server URL] [--data DIR]`,
// then one command a line (help lists them).
using System;
using System.Linq;

namespace Prisalin.Host
{
    public static class Program
    {
        const string Help = @"commands:
  show                     the current page (after what the app received meanwhile)
  tap <name or text>       tap a button, link, check box, switch, toolbar item, list row or tab (text [2]: the second one showing it or of that type);
                           OK or Cancel of an open picker
  swipe [name or text]     swipe the list row that shows it; with no name, show the next item of a rotator
  type <name> <text>       type into an entry or a form field
  pick <name> <item text>  choose an item of a picker, combo box (multi-select: adds it) or segmented control
                           a picker with columns takes one value per column: pick date 10 30 PM (a time)
  date <name> <yyyy-MM-dd> tap a date of a calendar, or set a date picker's date
  answer <button>          answer the open alert
  files <path> [path...]   the files the next picture pick returns (the first: the next photo or video taken or picked)
  location <lat> <lng>     where the device is
  back                     go back
  tick                     let the background tasks and timers run once
  quit";

        public static int Main(string[] args)
        {
            string Option(string name, string fallback)
            {
                var i = Array.IndexOf(args, name);
                return i >= 0 && i + 1 < args.Length ? args[i + 1] : fallback;
            }
            var driver = Driver.Start(Option("--flavour", "nhc247"), Option("--server", "http://127.0.0.1:5080"), Option("--data", null));
            Console.Write(driver.Render());
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                var words = line.Trim().Split(' ', 2);
                var rest = words.Length > 1 ? words[1] : "";
                try
                {
                    switch (words[0])
                    {
                        case "": continue;
                        case "quit": return 0;
                        case "help": Console.WriteLine(Help); continue;
                        case "show": driver.Do(() => { }); break;
                        case "tap": driver.Tap(rest); break;
                        case "type":
                            var (field, text) = Split(driver, rest);
                            driver.Type(field, text);
                            break;
                        case "pick":
                            var (list, item) = Split(driver, rest);
                            driver.Pick(list, item);
                            break;
                        case "date":
                            var (calendar, date) = Split(driver, rest);
                            driver.TapDate(calendar, DateTime.Parse(date, System.Globalization.CultureInfo.InvariantCulture));
                            break;
                        case "answer": driver.Answer(rest); break;
                        case "swipe": driver.Swipe(rest == "" ? null : rest); break;
                        case "files":
                            driver.Picker.NextFiles.Clear();
                            driver.Picker.NextFiles.AddRange(rest.Split(' ', StringSplitOptions.RemoveEmptyEntries));
                            Plugin.Media.MediaHost.NextFilePath = driver.Picker.NextFiles.Select(System.IO.Path.GetFullPath).FirstOrDefault(); // camera / single pick
                            continue;
                        case "location":
                            var at = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(v => double.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
                            Xamarin.Essentials.EssentialsHost.CurrentLocation = new Xamarin.Essentials.Location(at[0], at[1]);
                            continue;
                        case "back": driver.Back(); break;
                        case "tick": driver.Tick(); break;
                        default: Console.WriteLine(Help); continue;
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine("error: " + (e.InnerException ?? e).Message);
                }
                Console.Write(driver.Render());
            }
            return 0;
        }

        /// <summary>"Body Weight 172": the longest leading words that name something on the page, and the rest.</summary>
        static (string key, string value) Split(Driver driver, string rest)
        {
            var words = rest.Split(' ');
            for (int i = words.Length - 1; i > 1; i--)
            {
                var key = string.Join(" ", words.Take(i));
                if (driver.Has(key))
                    return (key, string.Join(" ", words.Skip(i)));
            }
            return (words[0], string.Join(" ", words.Skip(1)));
        }
    }
}
