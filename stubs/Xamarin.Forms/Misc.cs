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

        public static void StartTimer(TimeSpan interval, Func<bool> callback) => HostBridge.Timers.Add(callback);

        public static void OpenUri(Uri uri) => Xamarin.Essentials.EssentialsHost.Record("browser: " + uri);

        public static double GetNamedSize(NamedSize size, Type targetElementType)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Large: return 22;
                case NamedSize.Title: return 24;
                case NamedSize.Header: return 14;
                case NamedSize.Subtitle: return 16;
                case NamedSize.Caption: return 12;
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
        public Command(Action<object> execute, Func<object, bool> canExecute) : this(execute) { this.canExecute = canExecute; }
        public Command(Action execute, Func<bool> canExecute) : this(execute) { this.canExecute = o => canExecute(); }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => canExecute == null || canExecute(parameter);
        public void Execute(object parameter) => execute(parameter);
        public void ChangeCanExecute() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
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
            public Type Sender, Args;
            public string Message;
            public Delegate Callback;
            public object Source;
        }

        static readonly List<Subscription> subscriptions = new List<Subscription>();

        public static void Subscribe<TSender>(object subscriber, string message, Action<TSender> callback, TSender source = null) where TSender : class =>
            subscriptions.Add(new Subscription { Subscriber = new WeakReference(subscriber), Sender = typeof(TSender), Message = message, Callback = callback, Source = source });

        public static void Subscribe<TSender, TArgs>(object subscriber, string message, Action<TSender, TArgs> callback, TSender source = null) where TSender : class =>
            subscriptions.Add(new Subscription { Subscriber = new WeakReference(subscriber), Sender = typeof(TSender), Args = typeof(TArgs), Message = message, Callback = callback, Source = source });

        public static void Unsubscribe<TSender>(object subscriber, string message) where TSender : class =>
            subscriptions.RemoveAll(s => s.Subscriber.Target == subscriber && s.Message == message && s.Sender == typeof(TSender) && s.Args == null);

        public static void Unsubscribe<TSender, TArgs>(object subscriber, string message) where TSender : class =>
            subscriptions.RemoveAll(s => s.Subscriber.Target == subscriber && s.Message == message && s.Sender == typeof(TSender) && s.Args == typeof(TArgs));

        public static void Send<TSender>(TSender sender, string message) where TSender : class
        {
            foreach (var s in Matching(sender, message, null))
                ((Action<TSender>)s.Callback)(sender);
        }

        public static void Send<TSender, TArgs>(TSender sender, string message, TArgs args) where TSender : class
        {
            foreach (var s in Matching(sender, message, typeof(TArgs)))
                ((Action<TSender, TArgs>)s.Callback)(sender, args);
        }

        static List<Subscription> Matching<TSender>(TSender sender, string message, Type args)
        {
            // a device runs one Application: one that is no longer the current one (an earlier start) hears nothing
            subscriptions.RemoveAll(s => !s.Subscriber.IsAlive || s.Subscriber.Target is Application app && app != Application.Current);
            return subscriptions.Where(s => s.Message == message && s.Sender == typeof(TSender) && s.Args == args && (s.Source == null || ReferenceEquals(s.Source, sender))).ToList();
        }
    }

    public enum DependencyFetchTarget { GlobalInstance, NewInstance }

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
        public static void Register<T, TImpl>() where T : class where TImpl : class, T => registered.Add(typeof(TImpl));

        public static T Get<T>(DependencyFetchTarget fetchTarget = DependencyFetchTarget.GlobalInstance) where T : class
        {
            if (fetchTarget == DependencyFetchTarget.GlobalInstance && instances.TryGetValue(typeof(T), out var instance))
                return (T)instance;
            var implementor = registered.FirstOrDefault(t => typeof(T).IsAssignableFrom(t)) ?? AttributeImplementor(typeof(T));
            if (implementor == null)
                return null;
            var created = (T)Activator.CreateInstance(implementor);
            if (fetchTarget == DependencyFetchTarget.GlobalInstance)
                instances[typeof(T)] = created;
            return created;
        }

        static Type AttributeImplementor(Type contract) => AppDomain.CurrentDomain.GetAssemblies()
            .SelectMany(a => a.GetCustomAttributes<DependencyAttribute>())
            .Select(d => d.Implementor)
            .FirstOrDefault(t => contract.IsAssignableFrom(t));
    }

    public class Easing
    {
        readonly Func<double, double> function;
        public Easing(Func<double, double> easingFunc) { function = easingFunc; }
        public double Ease(double v) => function(v);

        public static readonly Easing Linear = new Easing(x => x);
        public static readonly Easing SinInOut = new Easing(x => -Math.Cos(Math.PI * x) / 2 + 0.5);
        public static readonly Easing CubicIn = new Easing(x => x * x * x);
        public static readonly Easing CubicInOut = new Easing(x => x < 0.5 ? 4 * x * x * x : 1 - Math.Pow(-2 * x + 2, 3) / 2);
        public static readonly Easing SinIn = new Easing(x => 1 - Math.Cos(x * Math.PI / 2));
        public static readonly Easing SinOut = new Easing(x => Math.Sin(x * Math.PI / 2));
        public static readonly Easing SpringIn = new Easing(x => x * x * ((1.70158 + 1) * x - 1.70158));
        public static readonly Easing SpringOut = new Easing(x => (x - 1) * (x - 1) * ((1.70158 + 1) * (x - 1) + 1.70158) + 1);

        /// <summary>An easing named in XAML ("SinOut").</summary>
        public static Easing Parse(string name) =>
            (Easing)typeof(Easing).GetField(name.Trim().Replace("Easing.", ""))?.GetValue(null) ?? throw new FormatException("Not an easing: " + name);
    }

    /// <summary>Animations end at once on their final value: there is nothing to draw.</summary>
    public static class ViewExtensions
    {
        public static Task<bool> FadeTo(this VisualElement view, double opacity, uint length = 250, Easing easing = null)
        {
            view.Opacity = opacity;
            return Task.FromResult(true);
        }

        public static Task<bool> ScaleTo(this VisualElement view, double scale, uint length = 250, Easing easing = null)
        {
            view.Scale = scale;
            return Task.FromResult(true);
        }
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
        public ExportRendererAttribute(Type handler, Type target) { }
    }

    /// <summary>An alert or action sheet the app shows: the host prints it and answers it.</summary>
    public sealed class HostDialog
    {
        internal readonly TaskCompletionSource<string> Answer = new TaskCompletionSource<string>();

        public Page Page { get; internal set; }
        public string Title { get; internal set; }
        public string Message { get; internal set; }
        public string Accept { get; internal set; }
        public string Cancel { get; internal set; }
        public string Destruction { get; internal set; }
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
        public static event Action<HostDialog> DialogShown;
        internal static readonly List<Func<bool>> Timers = new List<Func<bool>>();

        public static HostDialog PendingDialog => Dialogs.FirstOrDefault(d => !d.IsAnswered);

        static HostDialog Show(HostDialog dialog)
        {
            Dialogs.Add(dialog);
            DialogShown?.Invoke(dialog);
            return dialog;
        }

        internal static Task Inform(Page page, string title, string message, string cancel)
        {
            // an alert with one button only informs: it is shown and the app goes on
            var dialog = Show(new HostDialog { Page = page, Title = title, Message = message, Cancel = cancel, Buttons = new[] { cancel } });
            dialog.Respond(cancel);
            return Task.CompletedTask;
        }

        internal static async Task<bool> Ask(Page page, string title, string message, string accept, string cancel)
        {
            var dialog = Show(new HostDialog { Page = page, Title = title, Message = message, Accept = accept, Cancel = cancel, Buttons = new[] { accept, cancel } });
            return await dialog.Answer.Task == accept;
        }

        internal static Task<string> ActionSheet(Page page, string title, string cancel, string destruction, string[] buttons)
        {
            var all = new List<string>();
            if (destruction != null) all.Add(destruction);
            all.AddRange(buttons ?? new string[0]);
            if (cancel != null) all.Add(cancel);
            return Show(new HostDialog { Page = page, Title = title, Cancel = cancel, Destruction = destruction, Buttons = all }).Answer.Task;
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
