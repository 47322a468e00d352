/*
 * Bridges a list view event to an ICommand. On attach it finds the event named EventName by
 * reflection, builds a delegate to OnEvent of that event's handler type and adds it. Each time the
 * event is raised, the arguments go through Converter when one is set, and Command runs if it
 * accepts them. The behaviour's BindingContext follows the list view's, so a Command binding
 * resolves against the page's view model.
 */
using Syncfusion.ListView.XForms;
using System;
using System.Reflection;
using System.Windows.Input;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.Behaviors
{
    /// <summary>
    /// Runs Command when the list view raises the event named EventName, with the event's arguments passed through
    /// Converter (the list view as its parameter).
    /// </summary>
    public class EventToCommandBehavior : Behavior<SfListView>
    {
        public static readonly BindableProperty EventNameProperty = BindableProperty.Create(nameof(EventName), typeof(string), typeof(EventToCommandBehavior), null);
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(EventToCommandBehavior), null);
        public static readonly BindableProperty ConverterProperty = BindableProperty.Create(nameof(Converter), typeof(IValueConverter), typeof(EventToCommandBehavior), null);

        EventInfo eventInfo;
        Delegate eventHandler;

        public string EventName { get => (string)GetValue(EventNameProperty); set => SetValue(EventNameProperty, value); }
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public IValueConverter Converter { get => (IValueConverter)GetValue(ConverterProperty); set => SetValue(ConverterProperty, value); }

        protected override void OnAttachedTo(SfListView bindable)
        {
            base.OnAttachedTo(bindable);
            // Behaviors do not inherit the binding context, so it is copied here and kept in step
            // by OnBindingContextChanged.
            BindingContext = bindable.BindingContext;
            bindable.BindingContextChanged += OnBindingContextChanged;
            // EventName must already be set when the behaviour is attached; an unknown name throws
            // ArgumentException.
            eventInfo = bindable.GetType().GetRuntimeEvent(EventName);
            if (eventInfo == null)
                throw new ArgumentException($"EventToCommandBehavior: can't register the '{EventName}' event.");
            // OnEvent's (object, object) signature binds to handler types with reference-type
            // arguments, for example EventHandler<ItemTappedEventArgs> for ItemTapped.
            eventHandler = typeof(EventToCommandBehavior).GetTypeInfo().GetDeclaredMethod(nameof(OnEvent)).CreateDelegate(eventInfo.EventHandlerType, this);
            eventInfo.AddEventHandler(bindable, eventHandler);
        }

        protected override void OnDetachingFrom(SfListView bindable)
        {
            // The handler stored at attach time is removed, so the list view no longer calls into
            // this behaviour.
            eventInfo?.RemoveEventHandler(bindable, eventHandler);
            bindable.BindingContextChanged -= OnBindingContextChanged;
            base.OnDetachingFrom(bindable);
        }

        void OnBindingContextChanged(object sender, EventArgs e) => BindingContext = ((BindableObject)sender).BindingContext;

        void OnEvent(object sender, object eventArgs)
        {
            // The converter receives the list view (sender) as its parameter; without a converter
            // the raw event arguments go to the command.
            var parameter = Converter != null ? Converter.Convert(eventArgs, typeof(object), sender, null) : eventArgs;
            // With a null Command, or when CanExecute is false, the event is ignored.
            if (Command != null && Command.CanExecute(parameter))
                Command.Execute(parameter);
        }
    }
}
