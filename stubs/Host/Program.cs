// Stand-in for the Android host's start: `dotnet run --project stubs/Host -- [--flavour nhc247|patient] [--server URL] [--data DIR]`,
// then one command a line (help lists them).
using System;
using System.Linq;

namespace Prisalin.Host
{
    public static class Program
    {
        const string Help = @"commands:
  show                     the current page
  tap <name or text>       tap a button, link, toolbar item or list row
  type <name> <text>       type into an entry
  pick <name> <item text>  choose an item of a picker
  answer <button>          answer the open alert
  files <path> [path...]   the files the next picture pick (or photo) returns
  location <lat> <lng>     where the device is
  swipe                    swipe the rotator to its next item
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
                        case "show": break;
                        case "tap": driver.Tap(rest); break;
                        case "type":
                            var field = rest.Split(' ', 2);
                            driver.Type(field[0], field.Length > 1 ? field[1] : "");
                            break;
                        case "pick":
                            var choice = rest.Split(' ', 2);
                            driver.Pick(choice[0], choice.Length > 1 ? choice[1] : "");
                            break;
                        case "answer": driver.Answer(rest); break;
                        case "files":
                            var paths = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                            driver.Picker.NextFiles.AddRange(paths);
                            // and the camera's next picture
                            Plugin.Media.MediaHost.NextFilePath = paths.Length > 0 ? System.IO.Path.GetFullPath(paths[0]) : null;
                            continue;
                        case "location":
                            var at = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(v => double.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
                            Xamarin.Essentials.EssentialsHost.CurrentLocation = new Xamarin.Essentials.Location(at[0], at[1]);
                            continue;
                        case "swipe": driver.Swipe(); break;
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
    }
}
