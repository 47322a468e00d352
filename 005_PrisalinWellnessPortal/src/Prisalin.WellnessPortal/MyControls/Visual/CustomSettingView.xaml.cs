/*
 * A reusable settings row that exposes its header icon, title, value and bottom-bar visibility as
 * bindable properties. The constructor loads the XAML and sets the named inner elements' binding
 * context to the control itself, so their bindings read these properties while the outer view
 * keeps the context its host page supplies.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Prisalin.WellnessPortal.MyControls.Visual
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomSettingView : ContentView
    {
        /// <summary>
        /// Registered under the property name IsBottomBar with a default of false; the three string
        /// properties default to null until set.
        /// </summary>
        public static readonly BindableProperty IsBottomBarVisibleProperty =
            BindableProperty.Create(nameof(IsBottomBar), typeof(bool), typeof(CustomSettingView), false);
        public static readonly BindableProperty HeaderIconProperty =
            BindableProperty.Create(nameof(HeaderIcon), typeof(string), typeof(CustomSettingView), null);
        public static readonly BindableProperty HeaderTitleProperty =
            BindableProperty.Create(nameof(HeaderTitle), typeof(string), typeof(CustomSettingView), null);
        public static readonly BindableProperty HeaderValueProperty =
            BindableProperty.Create(nameof(HeaderValue), typeof(string), typeof(CustomSettingView), null);

        /// <summary>
        /// These wrappers only forward to GetValue and SetValue, so code, XAML and bindings share
        /// one stored value.
        /// </summary>
        public bool IsBottomBar
        {
            get { return (bool)GetValue(IsBottomBarVisibleProperty); }
            set { SetValue(IsBottomBarVisibleProperty, value); }
        }

        public string HeaderIcon
        {
            get { return (string)GetValue(HeaderIconProperty); }
            set { SetValue(HeaderIconProperty, value); }
        }

        public string HeaderTitle
        {
            get { return (string)GetValue(HeaderTitleProperty); }
            set { SetValue(HeaderTitleProperty, value); }
        }

        public string HeaderValue
        {
            get { return (string)GetValue(HeaderValueProperty); }
            set { SetValue(HeaderValueProperty, value); }
        }

        public CustomSettingView()
        {
            InitializeComponent();
            // Set on each inner element rather than on the view, because replacing the view's own
            // BindingContext would break bindings set on it by consumers.
            InnerHeader.BindingContext = this;
            InnerLabel.BindingContext = this;
            InnerBottonBar.BindingContext = this;
        }
    }
}
