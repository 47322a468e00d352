// Stand-in for the Android host (MainActivity and the user's fingers): creates the app of a flavour with the
// platform services, points every server setting at the replacement server, runs OnStart, shows the current page as
// text and performs the user's actions (tap, type, pick, tap a date, answer, back, tick).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using LUMISOFT.MyWellnessPortal;
using LUMISOFT.MyWellnessPortal.MyViewModels;
using Xamarin.Forms;

namespace Prisalin.Host
{
    public class Driver
    {
        public Application App { get; private set; }
        public MultiMediaPicker Picker { get; } = new MultiMediaPicker();
        public UiThread Ui { get; } = new UiThread();
        public TimeSpan Quiet { get; } = TimeSpan.FromMilliseconds(250);

        // who joins and leaves the video meeting the device is in (the screen would show their video)
        static readonly System.Collections.Concurrent.ConcurrentQueue<string> peers = new System.Collections.Concurrent.ConcurrentQueue<string>();

        static Driver()
        {
            Chat.WebSync4.Context.Instance.PeerJoined += name => peers.Enqueue(name + " joined the video");
            Chat.WebSync4.Context.Instance.PeerLeft += name => peers.Enqueue(name + " left the video");
        }

        /// <summary>Every address the app calls goes to the replacement server.</summary>
        public static void PointAt(string server)
        {
            server = server.TrimEnd('/');
            MyWellness.WebURI = server;
            MyWellness.MobileApiURI = MyWellness.SchedulingApiURI = MyWellness.WebPortalURI = server;
            WeatherViewModel.WeatherURI = server;
            ViewSummaryResource.NLMURI = server;
            Prisalin.WellnessPortal.MySymptomAdvisor.SymptomCheckerURI = server;
            Prisalin.WellnessPortal.Triage.ClinicServiceURI = server;
            MyReportTiles.DocumentURI = server;
            LUMISOFT.MyWellnessPortal.ViewModels.VMPracticeUser.PictureURI = server;
            MyWellness.GoogleMapsURI = server;
            Chat.WebSync4.Context.ServerUrl = server;
            // the server's places stand-in takes any key but an empty one
            MyWellness.GoogleKey = "local";
        }

        /// <summary>Does what MainActivity does: platform services, then the App of the flavour, then OnStart.</summary>
        public static Driver Start(string flavour, string server, string dataFolder)
        {
            PointAt(server);
            if (dataFolder != null)
            {
                DataBaseAccess.DataFolder = dataFolder;
                // the device's personal folder (chat files): {dataFolder}/Documents
                Environment.SetEnvironmentVariable("HOME", dataFolder);
                // the Essentials' own folder (secure storage, cache)
                Environment.SetEnvironmentVariable("PRISALIN_DATA", dataFolder);
                System.IO.Directory.CreateDirectory(System.IO.Path.Combine(dataFolder, "Documents"));
            }
            DependencyService.Register<DataBaseAccess>();
            DependencyService.Register<SaveAndLoad>();
            // an earlier app of this process (the tests start one per test) lets go of its chat connection
            MyWellness.VMPracticeUserStatic?.ChatService?.DisconnectAsync().Wait();
            var driver = new Driver();
            HostBridge.MainThread = driver.Ui;
            driver.Ui.Run(() =>
            {
                // a fresh start shows no popup of an earlier app
                foreach (var popup in Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Reverse().ToList())
                    Rg.Plugins.Popup.Services.PopupNavigation.Instance.RemovePageAsync(popup);
                driver.App = flavour == "patient" ? new ZenbeNix.PatientApp(driver.Picker) : (Application)new ZenbeNix.App(driver.Picker);
                HostBridge.Start(driver.App);
            }, driver.Quiet);
            return driver;
        }

        public void Do(Action action)
        {
            Ui.Run(action, Quiet);
            var images = NewImages();
            if (images.Count > 0)
                Ui.Run(() => images.ForEach(image => _ = image.LoadAsync()), Quiet);
        }

        // the source each shown image was loaded from
        readonly System.Runtime.CompilerServices.ConditionalWeakTable<FFImageLoading.Forms.CachedImage, ImageSource> loadedSources = new System.Runtime.CompilerServices.ConditionalWeakTable<FFImageLoading.Forms.CachedImage, ImageSource>();

        /// <summary>The images on screen whose source is new: the device loads them (an http source from the server) and raises their events.</summary>
        List<FFImageLoading.Forms.CachedImage> NewImages()
        {
            var images = new List<FFImageLoading.Forms.CachedImage>();
            foreach (var image in Visible(Page).OfType<FFImageLoading.Forms.CachedImage>().ToList())
                if (image.Source != null && !(loadedSources.TryGetValue(image, out var source) && source == image.Source))
                {
                    loadedSources.AddOrUpdate(image, image.Source);
                    images.Add(image);
                }
            return images;
        }

        // ---- what the user sees ----

        public Page Page => (Page)PopupTop ?? App.CurrentPage;

        static Page PopupTop
        {
            get
            {
                var stack = Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack;
                return stack.Count > 0 ? stack[stack.Count - 1] : null;
            }
        }

        public HostDialog Dialog => HostBridge.PendingDialog;

        int dialogsSeen, requestsSeen;

        public string Render()
        {
            var text = new StringBuilder();
            var page = Page;
            text.AppendLine($"== {page?.GetType().Name} \"{page?.Title}\"");
            foreach (var item in page?.ToolbarItems ?? new List<ToolbarItem>())
                text.AppendLine($"  [toolbar] {ShownText(item)}");
            // the tabs of a tabbed page (tap one by its title)
            foreach (var tab in (page?.Parent as TabbedPage)?.Children ?? new List<Page>())
                text.AppendLine($"  [tab] {tab.Title}{(tab == page ? " (shown)" : "")}");
            if (page != null)
                Write(page, text, 1);
            // the alerts shown since the last look; an open question waits for "answer"
            foreach (var dialog in HostBridge.Dialogs.Skip(dialogsSeen).Concat(Dialog != null && HostBridge.Dialogs.IndexOf(Dialog) < dialogsSeen ? new[] { Dialog } : new HostDialog[0]))
                text.AppendLine($"!! {dialog.Title}: {dialog.Message} [{string.Join(" | ", dialog.Buttons.Where(b => b != null))}]{(dialog.IsAnswered ? "" : " (answer)")}");
            dialogsSeen = HostBridge.Dialogs.Count;
            // what the app asked of the device (browser, share, dialer, maps …) since the last look
            foreach (var request in Xamarin.Essentials.EssentialsHost.Requests.Skip(requestsSeen))
                text.AppendLine("-> " + request);
            requestsSeen = Xamarin.Essentials.EssentialsHost.Requests.Count;
            while (peers.TryDequeue(out var peer))
                text.AppendLine("<- " + peer);
            return text.ToString();
        }

        static void Write(Element element, StringBuilder text, int depth)
        {
            foreach (var child in Children(element))
            {
                if (child is VisualElement visual && !visual.IsVisible)
                    continue;
                var line = Describe(child);
                var next = depth;
                if (line != null)
                {
                    text.Append(' ', depth * 2).AppendLine(line);
                    next = depth + 1;
                }
                Write(child, text, next);
            }
        }

        static IEnumerable<Element> Children(Element element)
        {
            switch (element)
            {
                case Label label when label.FormattedText != null:
                    return Enumerable.Empty<Element>();
                // a tab view and a rotator show their selected item only
                case Syncfusion.XForms.TabView.SfTabView tabs:
                    return tabs.Items.Skip(tabs.SelectedIndex).Take(1);
                case Syncfusion.SfRotator.XForms.SfRotator rotator:
                    return rotator.ItemViews.Skip(rotator.SelectedIndex).Take(1);
            }
            return element.LogicalChildren.Where(c => c != null && !(c is Page && element is NavigationPage));
        }

        /// <summary>One line for what a user would notice: a text, a field, a control; containers are not shown.</summary>
        static string Describe(Element element)
        {
            var name = element.StyleId != null ? "#" + element.StyleId + " " : "";
            switch (element)
            {
                case Entry entry:
                    return $"{name}[entry {entry.Placeholder}] {(entry.IsPassword ? new string('*', (entry.Text ?? "").Length) : entry.Text)}";
                case Editor editor:
                    return $"{name}[editor] {editor.Text}";
                case Picker picker:
                    return $"{name}[picker {picker.Title}] {picker.ItemDisplayText(picker.SelectedItem)} ({string.Join(", ", (picker.ItemsSource ?? new object[0]).Cast<object>().Select(picker.ItemDisplayText))})";
                case Button button:
                    return $"{name}[button] {button.Text}";
                case Label label:
                    var shown = label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text;
                    return string.IsNullOrWhiteSpace(shown) ? null : $"{name}{shown}{(Tappable(label) ? " (tap)" : "")}";
                case WebView web:
                    return $"{name}[web] {(web.Source as HtmlWebViewSource)?.Html ?? (web.Source as UrlWebViewSource)?.Url}";
                case Image image:
                    return element.StyleId != null || Tappable(image) ? $"{name}[image{(image.Source is FileImageSource file ? " " + file.File : "")}]{(Tappable(image) ? " (tap)" : "")}" : null;
                case Switch toggle:
                    return $"{name}[switch {(toggle.IsToggled ? "on" : "off")}]";
                case Syncfusion.XForms.Buttons.SfCheckBox box:
                    return $"{name}[SfCheckBox {(box.IsChecked ? "x" : " ")}] {box.Text}";
                case Syncfusion.SfCalendar.XForms.SfCalendar calendar:
                    return $"{name}[calendar] {string.Join(", ", (calendar.DataSource ?? new Syncfusion.SfCalendar.XForms.CalendarEventCollection()).Select(e => e.StartTime.ToString("yyyy-MM-dd")))}";
                case Syncfusion.SfPicker.XForms.SfPicker open when open.IsOpen:
                    return $"{name}[{element.GetType().Name} open] {(open.SelectedItem is IEnumerable parts && !(open.SelectedItem is string) ? string.Join(" ", parts.Cast<object>()) : open.SelectedItem)} (tap OK | Cancel)";
            }
            if (element is MenuItem)
                return null;
            // the app's own buttons (ShareButton, ReadMoreButton …) show an icon only: they go by their type's name
            if (element is ContentView && element.GetType().Name.EndsWith("Button") && element.GetType().Assembly == typeof(MyWellness).Assembly)
                return $"{name}[{element.GetType().Name}]";
            if (element is Syncfusion.XForms.DataForm.SfDataForm form)
                return name + "[form] " + string.Join("; ", FormItems(form).Select(i => $"{i.LabelText ?? i.Name}: {i.Value}"));
            var text = TextOf(element);
            if (!string.IsNullOrWhiteSpace(text))
                return $"{name}[{element.GetType().Name}] {text}";
            return element.StyleId != null && !(element is Layout) ? $"{name}[{element.GetType().Name}]" : null;
        }

        /// <summary>The Text (or Title) a control of another library shows, if it has one.</summary>
        static string TextOf(Element element)
        {
            var property = element.GetType().GetProperty("Text", BindingFlags.Public | BindingFlags.Instance);
            return property?.PropertyType == typeof(string) ? (string)property.GetValue(element) : null;
        }

        static bool Tappable(View view) => view.GestureRecognizers.OfType<TapGestureRecognizer>().Any();

        // ---- finding ----

        IEnumerable<Element> Visible(Element root)
        {
            foreach (var child in Children(root))
            {
                if (child is VisualElement visual && !visual.IsVisible)
                    continue;
                yield return child;
                foreach (var d in Visible(child))
                    yield return d;
            }
        }

        /// <summary>An element of the current page by its name (x:Name), or else by the text it shows.</summary>
        public Element Find(string key) => Candidates(key).FirstOrDefault()
            ?? throw new InvalidOperationException($"nothing named or showing \"{key}\" on {Page.GetType().Name}");

        /// <summary>The elements a key may mean; while none is there yet (the app still waits for the server), the app
        /// is let run for up to 10 seconds.</summary>
        IEnumerable<Element> Candidates(string key)
        {
            var found = CandidatesNow(key);
            for (var deadline = DateTime.UtcNow.AddSeconds(10); !found.Any() && DateTime.UtcNow < deadline; found = CandidatesNow(key))
                Ui.Run(() => System.Threading.Thread.Sleep(50), Quiet);
            return found;
        }

        /// <summary>The elements a key may mean, best first: by name, by exact text, by type, by part of the text.</summary>
        List<Element> CandidatesNow(string key)
        {
            var page = Page;
            var all = new List<Element>(page.ToolbarItems);
            all.AddRange(Visible(page));
            // "text [n]": the n-th element showing that text (or of that type)
            var nth = System.Text.RegularExpressions.Regex.Match(key, @"^(.*) \[(\d+)\]$");
            if (nth.Success)
                return all.Where(e => ShownText(e) == nth.Groups[1].Value || e.GetType().Name == nth.Groups[1].Value).Skip(int.Parse(nth.Groups[2].Value) - 1).Take(1).ToList();
            return all.Where(e => e.StyleId == key)
                .Concat(all.Where(e => ShownText(e) == key))
                .Concat(all.Where(e => e.GetType().Name == key))
                .Concat(all.Where(e => ShownText(e)?.Contains(key, StringComparison.OrdinalIgnoreCase) == true))
                .Distinct().ToList();
        }

        static string ShownText(Element element) => element switch
        {
            Label label => label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text,
            MenuItem item => item.Text ?? (item.IconImageSource as FileImageSource)?.File,
            Image image => (image.Source as FileImageSource)?.File,
            _ => TextOf(element),
        };

        // ---- acting ----

        /// <summary>Taps an element: a button, a toolbar item, a list row, or whatever carries a tap gesture up its parents.</summary>
        public void Tap(string key)
        {
            if (Page?.Parent is TabbedPage tabs && tabs.Children.FirstOrDefault(t => t.Title == key) is Page tab)
            {
                Do(() => tabs.CurrentPage = tab);
                return;
            }
            // an open picker's OK or Cancel
            if ((key == "OK" || key == "Cancel") && Visible(Page).OfType<Syncfusion.SfPicker.XForms.SfPicker>().FirstOrDefault(p => p.IsOpen) is Syncfusion.SfPicker.XForms.SfPicker picker)
            {
                Do(() => { if (key == "OK") picker.SendOkButtonClicked(); else picker.SendCancelButtonClicked(); });
                return;
            }
            // the first of the elements the key may mean that a user can tap (Candidates waits while none is there yet)
            var candidates = Candidates(key).ToList();
            var target = candidates.FirstOrDefault(CanTap) ?? candidates.FirstOrDefault()
                ?? throw new InvalidOperationException($"nothing named or showing \"{key}\" on {Page.GetType().Name}");
            Do(() => TapElement(target));
        }

        static bool CanTap(Element target)
        {
            for (var e = target; e != null; e = e.Parent)
                if (e.GetType().GetMethod("SendClicked", System.Type.EmptyTypes) != null || e.GetType().GetMethod("Activate", System.Type.EmptyTypes) != null
                    || e is Switch || e is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any()
                    || e.Parent is ListView || e.Parent?.GetType().GetMethod("TapItem", new[] { typeof(int) }) != null
                    || e is ContentView wrapper && wrapper.Content is Syncfusion.XForms.Buttons.SfButton)
                    return true;
            return false;
        }

        static void TapElement(Element target)
        {
            // an app button (a ContentView around a button) is tapped on its button
            if (target is ContentView wrapper && wrapper.Content != null && !(target is Syncfusion.XForms.Buttons.SfButton) && TryHostAction(wrapper.Content, "SendClicked"))
                return;
            for (var e = target; e != null; e = e.Parent)
            {
                if (TryHostAction(e, "SendClicked") || TryHostAction(e, "Activate") || TryHostAction(e, "Toggle"))
                    return;
                if (e is Switch toggle)
                {
                    toggle.IsToggled = !toggle.IsToggled;
                    return;
                }
                if (e is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault() is TapGestureRecognizer tap)
                {
                    tap.SendTapped(view);
                    return;
                }
                if (e.Parent != null && TryTapRow(e.Parent, e))
                    return;
            }
            throw new InvalidOperationException($"{target.GetType().Name} can't be tapped");
        }

        static bool TryHostAction(Element element, string method)
        {
            var action = element.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance, null, System.Type.EmptyTypes, null);
            if (action == null)
                return false;
            action.Invoke(element, null);
            return true;
        }

        /// <summary>A row of a list control: the list is told its row <paramref name="row"/> was tapped.</summary>
        static bool TryTapRow(Element list, Element row)
        {
            if (list is ListView listView)
            {
                var index = listView.Cells.ToList().IndexOf(row as Cell);
                if (index < 0)
                    return false;
                listView.NotifyRowTapped(index);
                return true;
            }
            var rows = list.GetType().GetProperty("ItemViews")?.GetValue(list) as IList;
            var tapRow = list.GetType().GetMethod("TapItem", new[] { typeof(int) });
            if (rows == null || tapRow == null || !rows.Contains(row))
                return false;
            tapRow.Invoke(list, new object[] { rows.IndexOf(row) });
            return true;
        }

        static IEnumerable<Syncfusion.XForms.DataForm.DataFormItem> FormItems(Syncfusion.XForms.DataForm.SfDataForm form) =>
            form.Items.OfType<Syncfusion.XForms.DataForm.DataFormItem>().Where(i => i.IsVisible);

        /// <summary>Whether the current page has an element or a form field of this name or text.</summary>
        public bool Has(string key)
        {
            return FormField(key) != null || CandidatesNow(key).Any();
        }

        Syncfusion.XForms.DataForm.DataFormItem FormField(string key) => Visible(Page).OfType<Syncfusion.XForms.DataForm.SfDataForm>()
            .SelectMany(f => FormItems(f)).FirstOrDefault(i => i.LabelText == key || i.Name == key);

        /// <summary>Swipes the list row that holds the element (the list shows its swipe view), or with no name the first
        /// visible rotator to its next item.</summary>
        public void Swipe(string key = null)
        {
            if (key == null)
            {
                var rotator = Visible(Page).OfType<Syncfusion.SfRotator.XForms.SfRotator>().FirstOrDefault() ?? throw new InvalidOperationException("no rotator to swipe");
                Do(() => rotator.SelectedIndex = (rotator.SelectedIndex + 1) % rotator.ItemViews.Count);
                return;
            }
            var target = Find(key);
            Do(() =>
            {
                for (var e = target; e?.Parent != null; e = e.Parent)
                    if (e.Parent.GetType().GetProperty("ItemViews")?.GetValue(e.Parent) is IList rows && rows.Contains(e)
                        && e.Parent.GetType().GetMethod("SwipeItem")?.Invoke(e.Parent, new object[] { rows.IndexOf(e), true }) is true)
                        return;
                throw new InvalidOperationException($"{target.GetType().Name} is in no list row that swipes");
            });
        }

        /// <summary>Types into an entry (by name or text), or into a form's field (by its label or name).</summary>
        public void Type(string key, string text)
        {
            var field = FormField(key);
            if (field != null)
            {
                Do(() => field.Value = text);
                return;
            }
            var target = Find(key);
            Do(() =>
            {
                switch (target)
                {
                    case InputView input:
                        input.Text = text;
                        break;
                    case Syncfusion.XForms.MaskedEdit.SfMaskedEdit masked:
                        masked.Value = text;
                        break;
                    default:
                        var property = target.GetType().GetProperty("Text") ?? throw new InvalidOperationException($"can't type into {target.GetType().Name}");
                        property.SetValue(target, text);
                        break;
                }
            });
        }

        /// <summary>Chooses an item of a picker by the text it shows.</summary>
        public void Pick(string key, string itemText)
        {
            var target = Find(key);
            Do(() =>
            {
                if (target is Picker picker)
                {
                    picker.SelectedItem = picker.ItemsSource.Cast<object>().First(i => picker.ItemDisplayText(i) == itemText);
                    return;
                }
                // an SfPicker with columns takes one value per column ("10 30 PM")
                if (target is Syncfusion.SfPicker.XForms.SfPicker columnPicker && columnPicker.Columns is IReadOnlyList<IList<object>> columns)
                {
                    var values = itemText.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    for (var c = 0; c < values.Length; c++)
                    {
                        var row = columns[c].Select(i => i?.ToString()).ToList().IndexOf(values[c]);
                        columnPicker.SelectItem(c, row >= 0 ? row : throw new InvalidOperationException($"no {values[c]} in column {c + 1} of {key}"));
                    }
                    return;
                }
                // a combo box (SelectItem; a multi-select one adds the item) or a segmented control (SelectSegment)
                var type = target.GetType();
                var items = type.GetProperty("SegmentTexts")?.GetValue(target) is IEnumerable<string> segments ? segments.Cast<object>().ToList()
                    : (type.GetProperty("ItemsSource")?.GetValue(target) as IEnumerable)?.Cast<object>().ToList();
                var shown = type.GetMethod("DisplayText", new[] { typeof(object) });
                var select = type.GetMethod("SelectItem", new[] { typeof(int) }) ?? type.GetMethod("SelectSegment", new[] { typeof(int) });
                var index = items?.FindIndex(i => (shown != null ? (string)shown.Invoke(target, new[] { i }) : i?.ToString()) == itemText) ?? -1;
                if (select != null && index >= 0)
                {
                    select.Invoke(target, new object[] { index });
                    return;
                }
                throw new InvalidOperationException($"can't pick in {target.GetType().Name}");
            });
        }

        /// <summary>Taps a date of a calendar, or sets a date picker's date.</summary>
        public void TapDate(string key, DateTime date)
        {
            var target = Find(key);
            if (target is DatePicker picker)
            {
                Do(() => picker.Date = date);
                return;
            }
            var calendar = target as Syncfusion.SfCalendar.XForms.SfCalendar ?? throw new InvalidOperationException($"{key} is no calendar");
            Do(() => calendar.TapDate(date));
        }

        public void Answer(string choice)
        {
            var dialog = Dialog ?? throw new InvalidOperationException("no alert is open");
            Do(() => dialog.Respond(dialog.Buttons.FirstOrDefault(b => string.Equals(b, choice, StringComparison.OrdinalIgnoreCase)) ?? choice));
        }

        public void Back()
        {
            Do(async () =>
            {
                if (PopupTop != null)
                    await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
                else if (App.MainPage.Navigation.ModalStack.Count > 0)
                    await App.MainPage.Navigation.PopModalAsync();
                else
                    await App.MainPage.Navigation.PopAsync();
            });
        }

        /// <summary>Runs the background tasks and timers once, as time passing would.</summary>
        public void Tick() => Do(async () =>
        {
            await Matcha.BackgroundService.BackgroundAggregatorService.Tick();
            HostBridge.TickTimers();
        });
    }
}
