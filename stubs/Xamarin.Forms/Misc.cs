// Stand-in for the Xamarin.Forms services: Device (Android phone; main-thread calls run at once; timers run when the host
// ticks them), Command, MessagingCenter, DependencyService, animations (complete at once), and HostBridge, through which the
// host program starts the app, answers alerts and ticks timers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Xamarin.Forms
{
    public static class Device
    {
        public const string iOS = "iOS";
        public const string Android = "Android";

        /// <summary>
        /// Always Android in this stub; Xamarin.Forms reports the platform the app is actually
        /// running on.
        /// </summary>
        public static string RuntimePlatform => Android;
        public static TargetIdiom Idiom { get; set; } = TargetIdiom.Phone;

        public static void BeginInvokeOnMainThread(Action action)
        {
            var mainThread = HostBridge.MainThread;
            if (mainThread == null || System.Threading.SynchronizationContext.Current == mainThread)
                action();
            else
                mainThread.Post(_ => action(), null);
        }

        /// <summary>
        /// The interval is ignored here, and the callback runs only when the host calls
        /// HostBridge.TickTimers; Xamarin.Forms calls it on the main thread once per interval until
        /// it returns false.
        /// </summary>
        public static void StartTimer(TimeSpan interval, Func<bool> callback) => HostBridge.Timers.Add(callback);

        /// <summary>
        /// Only records the address for the host; Xamarin.Forms hands the URI to the system so that
        /// it opens, for example in the browser.
        /// </summary>
        public static void OpenUri(Uri uri) => Xamarin.Essentials.EssentialsHost.Record("browser: " + uri);

        /// <summary>
        /// Fixed sizes that ignore targetElementType; Xamarin.Forms asks the platform, so its sizes
        /// depend on the device and the element type.
        /// </summary>
        public static double GetNamedSize(NamedSize size, Type targetElementType)
        {
            switch (size)
            {
                case NamedSize.Small: return 14;
                case NamedSize.Large: return 22;
                case NamedSize.Title: return 24;
                default: return 16;
            }
        }


        public static class Styles
        {
            public static readonly Style CaptionStyle = new Style(typeof(Label));
        }
    }

    public class Command : ICommand
    {
        readonly Action<object> execute;
        readonly Func<object, bool> canExecute;

        public Command(Action<object> execute) { this.execute = execute ?? throw new ArgumentNullException(nameof(execute)); }
        public Command(Action execute) : this(o => execute()) { if (execute == null) throw new ArgumentNullException(nameof(execute)); }
        /// <summary>
        /// A null canExecute is accepted here and means the command can always execute;
        /// Xamarin.Forms throws ArgumentNullException for it.
        /// </summary>
        public Command(Action<object> execute, Func<object, bool> canExecute) : this(execute) { this.canExecute = canExecute; }
        public Command(Action execute, Func<bool> canExecute) : this(execute) { this.canExecute = o => canExecute(); }

        /// <summary>
        /// This stub never raises the event and has no ChangeCanExecute; in Xamarin.Forms,
        /// ChangeCanExecute raises it so that bound controls ask CanExecute again.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => canExecute == null || canExecute(parameter);
        public void Execute(object parameter) => execute(parameter);
    }

    public sealed class Command<T> : Command
    {
        public Command(Action<T> execute) : base(o => execute((T)o)) { }
        public Command(Action<T> execute, Func<T, bool> canExecute) : base(o => execute((T)o), o => canExecute((T)o)) { }
    }

    public class MessagingCenter
    {
        sealed class Subscription
        {
            public WeakReference Subscriber;
            public Type Sender;
            public string Message;
            public Delegate Callback;
            public object Source;
        }

        static readonly List<Subscription> subscriptions = new List<Subscription>();

        public static void Subscribe<TSender>(object subscriber, string message, Action<TSender> callback, TSender source = null) where TSender : class =>
            subscriptions.Add(new Subscription { Subscriber = new WeakReference(subscriber), Sender = typeof(TSender), Message = message, Callback = callback, Source = source });

        public static void Unsubscribe<TSender>(object subscriber, string message) where TSender : class =>
            subscriptions.RemoveAll(s => s.Subscriber.Target == subscriber && s.Message == message && s.Sender == typeof(TSender));

        public static void Send<TSender>(TSender sender, string message) where TSender : class
        {
            foreach (var s in Matching(sender, message))
                ((Action<TSender>)s.Callback)(sender);
        }

        static List<Subscription> Matching<TSender>(TSender sender, string message)
        {
            // a device runs one Application: one that is no longer the current one (an earlier start) hears nothing
            subscriptions.RemoveAll(s => !s.Subscriber.IsAlive || s.Subscriber.Target is Application app && app != Application.Current);
            return subscriptions.Where(s => s.Message == message && s.Sender == typeof(TSender) && (s.Source == null || ReferenceEquals(s.Source, sender))).ToList();
        }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class DependencyAttribute : Attribute
    {
        public DependencyAttribute(Type implementorType) { Implementor = implementorType; }
        public Type Implementor { get; }
    }

    public static class DependencyService
    {
        static readonly List<Type> registered = new List<Type>();
        static readonly Dictionary<Type, object> instances = new Dictionary<Type, object>();

        public static void Register<T>() where T : class => registered.Add(typeof(T));

        public static T Get<T>() where T : class
        {
            if (instances.TryGetValue(typeof(T), out var instance))
                return (T)instance;
            var implementor = registered.FirstOrDefault(t => typeof(T).IsAssignableFrom(t)) ?? AttributeImplementor(typeof(T));
            if (implementor == null)
                return null;
            var created = (T)Activator.CreateInstance(implementor);
            instances[typeof(T)] = created;
            return created;
        }

        static Type AttributeImplementor(Type contract) => AppDomain.CurrentDomain.GetAssemblies()
            .SelectMany(a => a.GetCustomAttributes<DependencyAttribute>())
            .Select(d => d.Implementor)
            .FirstOrDefault(t => contract.IsAssignableFrom(t));
    }

    /// <summary>Animations end at once: an easing is only a name.</summary>
    public class Easing
    {
        public static readonly Easing Linear = new Easing();
        public static readonly Easing SinInOut = new Easing();
        public static readonly Easing CubicIn = new Easing();
        public static readonly Easing CubicInOut = new Easing();
        public static readonly Easing SinIn = new Easing();
        public static readonly Easing SinOut = new Easing();
        public static readonly Easing SpringIn = new Easing();
        public static readonly Easing SpringOut = new Easing();

        /// <summary>An easing named in XAML ("SinOut").</summary>
        public static Easing Parse(string name) =>
            (Easing)typeof(Easing).GetField(name.Trim().Replace("Easing.", ""))?.GetValue(null) ?? throw new FormatException("Not an easing: " + name);
    }

    /// <summary>Animations end at once (a fade on its final opacity): there is nothing to draw.</summary>
    public static class ViewExtensions
    {
        public static Task<bool> FadeTo(this VisualElement view, double opacity, uint length = 250, Easing easing = null)
        {
            view.Opacity = opacity;
            return Task.FromResult(true);
        }

        /// <summary>
        /// Scale is left as it was here, unlike FadeTo, which sets the final opacity; Xamarin.Forms
        /// ends the animation with Scale at the given value.
        /// </summary>
        public static Task<bool> ScaleTo(this VisualElement view, double scale, uint length = 250, Easing easing = null) => Task.FromResult(true);
    }

    public interface IAnimatable { }

    public static class AnimationExtensions
    {
        /// <summary>Animations end at once, so there is never one to abort.</summary>
        public static bool AbortAnimation(this IAnimatable self, string handle) => false;
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : Attribute
    {
        /// <summary>
        /// Neither type is kept here; Xamarin.Forms reads the pair to register a platform renderer
        /// for the target element type.
        /// </summary>
        public ExportRendererAttribute(Type handler, Type target) { }
    }

    /// <summary>An alert or action sheet the app shows: the host prints it and answers it.</summary>
    public sealed class HostDialog
    {
        internal readonly TaskCompletionSource<string> Answer = new TaskCompletionSource<string>();

        public string Title { get; internal set; }
        public string Message { get; internal set; }
        public IReadOnlyList<string> Buttons { get; internal set; }
        public bool IsAnswered => Answer.Task.IsCompleted;

        /// <summary>The button pressed (its text); null for cancel.</summary>
        public void Respond(string choice) => Answer.TrySetResult(choice);
    }

    /// <summary>The stand-in's side door for the host program (the Android host's stand-in) and the tests.</summary>
    public static class HostBridge
    {
        public static List<HostDialog> Dialogs { get; } = new List<HostDialog>();

        /// <summary>The host's UI thread, if it runs one: main-thread calls from other threads are posted to it.</summary>
        public static System.Threading.SynchronizationContext MainThread { get; set; }
        internal static readonly List<Func<bool>> Timers = new List<Func<bool>>();

        public static HostDialog PendingDialog => Dialogs.FirstOrDefault(d => !d.IsAnswered);

        static HostDialog Show(HostDialog dialog)
        {
            Dialogs.Add(dialog);
            return dialog;
        }

        internal static Task Inform(string title, string message, string cancel)
        {
            // an alert with one button only informs: it is shown and the app goes on
            var dialog = Show(new HostDialog { Title = title, Message = message, Buttons = new[] { cancel } });
            dialog.Respond(cancel);
            return Task.CompletedTask;
        }

        internal static async Task<bool> Ask(string title, string message, string accept, string cancel)
        {
            var dialog = Show(new HostDialog { Title = title, Message = message, Buttons = new[] { accept, cancel } });
            return await dialog.Answer.Task == accept;
        }

        internal static Task<string> ActionSheet(string title, string cancel, string destruction, string[] buttons)
        {
            var all = new List<string>();
            if (destruction != null) all.Add(destruction);
            all.AddRange(buttons ?? new string[0]);
            if (cancel != null) all.Add(cancel);
            return Show(new HostDialog { Title = title, Buttons = all }).Answer.Task;
        }

        /// <summary>A page shown outside the navigation stacks (a popup) appears or disappears.</summary>
        public static void SendAppearing(Page page) => page.SendAppearing();
        public static void SendDisappearing(Page page) => page.SendDisappearing();

        public static void Start(Application application) => application.SendStart();

        /// <summary>Runs every timer callback once; a callback that returns false stops its timer.</summary>
        public static int TickTimers()
        {
            var due = Timers.ToList();
            foreach (var timer in due)
                if (!timer())
                    Timers.Remove(timer);
            return due.Count;
        }
    }
}
