/*
 * Provides a header bar view with a bindable title and a back-visibility flag, and re-raises the
 * back image's tap as its own Clicked event so pages can subscribe without reaching into its
 * parts.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Prisalin.WellnessPortal.MyControls.Visual {
	[global::Xamarin.Forms.Xaml.XamlCompilationAttribute (global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
	public partial class HeaderTitleBar : global::Xamarin.Forms.ContentView {

		public event EventHandler Clicked;
		protected virtual void OnClickEvent (EventArgs e) {
			// With no subscribers nothing happens, and the sender is always this control.
			if (Clicked != null) Clicked(this, e);
		}



		public static readonly BindableProperty TitleProperty = BindableProperty.Create ("Title", typeof(string), typeof(HeaderTitleBar), default(string), BindingMode.OneWay, null, null, null, null);
		public string Title { get { return (string)GetValue (TitleProperty); } set { SetValue (TitleProperty, value); } }

		public static readonly BindableProperty IsBackVisibleProperty = BindableProperty.Create ("IsBackVisible", typeof(bool), typeof(HeaderTitleBar), false, BindingMode.OneWay, null, null, null, null);
		public bool IsBackVisible { get { return (bool)GetValue (IsBackVisibleProperty); } set { SetValue (IsBackVisibleProperty, value); } }

        public HeaderTitleBar ()
		{
            InitializeComponent ();
            // Binding to itself lets the markup read Title and IsBackVisible directly, and it
            // replaces any context the control would inherit from its page.
            BindingContext = this;
		}

		void BackImage_Clicked (object sender, EventArgs e)
		{
            // The tapped element and its arguments are dropped, so subscribers get only
            // EventArgs.Empty.
            OnClickEvent (EventArgs.Empty);
		}
	}
}
