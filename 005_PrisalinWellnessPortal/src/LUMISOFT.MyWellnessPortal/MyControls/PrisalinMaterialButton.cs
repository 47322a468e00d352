using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace LUMISOFT.MyWellnessPortal.MyControls
{
    /// <summary>
    /// A busy-aware action button: its frame ("myframe") holds its label ("myLabel"); the Android renderer draws it as a
    /// Material button and, when pressed, shows camera and attachment choices in the frame.
    /// </summary>
    public class PrisalinMaterialButton : ContentView
    {
        /// <summary>
        /// Defaults to false until a binding or caller sets it.
        /// </summary>
        public static readonly BindableProperty IsBusyProperty = BindableProperty.Create(nameof(IsBusy), typeof(bool), typeof(PrisalinMaterialButton), false);
        public static readonly BindableProperty ShowCameraCommandProperty = BindableProperty.Create(nameof(ShowCameraCommand), typeof(ICommand), typeof(PrisalinMaterialButton), null);
        public static readonly BindableProperty ShowAttachmentCommandProperty = BindableProperty.Create(nameof(ShowAttachmentCommand), typeof(ICommand), typeof(PrisalinMaterialButton), null);
        public static readonly BindableProperty ActionCommandProperty = BindableProperty.Create(nameof(ActionCommand), typeof(ICommand), typeof(PrisalinMaterialButton), null);
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(PrisalinMaterialButton), null);

        public PrisalinMaterialButton()
        {
            var label = new Label();
            var frame = new MyAwesomeFrame { Content = label };
            // The frame and label are registered in the button's own name scope, so FindByName on
            // the button resolves "myframe" and "myLabel". Anything looking them up must use these
            // exact strings.
            var names = new NameScope();
            names.RegisterName("myframe", frame);
            names.RegisterName("myLabel", label);
            NameScope.SetNameScope(this, names);
            Content = frame;
        }

        public bool IsBusy { get => (bool)GetValue(IsBusyProperty); set => SetValue(IsBusyProperty, value); }
        public ICommand ShowCameraCommand { get => (ICommand)GetValue(ShowCameraCommandProperty); set => SetValue(ShowCameraCommandProperty, value); }
        public ICommand ShowAttachmentCommand { get => (ICommand)GetValue(ShowAttachmentCommandProperty); set => SetValue(ShowAttachmentCommandProperty, value); }
        public ICommand ActionCommand { get => (ICommand)GetValue(ActionCommandProperty); set => SetValue(ActionCommandProperty, value); }
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }

        /// <summary>What a press does besides the commands (the renderer calls it).</summary>
        public Action<object, EventArgs> Clicked { get; set; } = (sender, e) => { };
    }

    /// <summary>The frame of a PrisalinMaterialButton.</summary>
    public class MyAwesomeFrame : Frame
    {
    }
}

namespace LUMISOFT.MyWellnessPortal.Droid
{
    /// <summary>The Android head's display state: whether the device is held upright.</summary>
    public static class DisplayProperties
    {
        /// <summary>
        /// Starts true, so anything reading it before an orientation update treats the device as
        /// upright.
        /// </summary>
        public static bool PortraitMode { get; set; } = true;
    }

    /// <summary>The Android head's file-opening service, registered by the button's renderer.</summary>
    public class AndroidFileOpener
    {
    }
}
