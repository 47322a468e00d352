/*
 * A content view that opens its bound Url in the system-preferred browser, with the page title
 * shown, when clicked. It hides itself at construction when the app runs in LVC mode.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Prisalin.WellnessPortal.MyControls.Visual.GaugeButtons
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReadMoreButton : ContentView
    {
        public ReadMoreButton()
        {
            InitializeComponent();
            VerticalOptions = LayoutOptions.CenterAndExpand;

            // The mode is checked only once here, so a later change of AppType will not show or
            // hide an existing button.
            if (LUMISOFT.MyWellnessPortal.MyWellness.AppMode.AppType == AppModeType.LVC)
            {
                IsVisible = false;
            }
        }
        public static readonly BindableProperty UrlBindableProperty =
          BindableProperty.Create("Url", typeof(string), typeof(ExtendedButton));

        public string Url
        {
            get { return (string)GetValue(UrlBindableProperty); }
            set { SetValue(UrlBindableProperty, value); }
        }

        async void ReadMoreButton_Clicked(object sender, EventArgs e)
        {
            // With no Url set, a click does nothing.
            if (Url != null)
            {
                await Browser.OpenAsync(Url.ToString(), new BrowserLaunchOptions { LaunchMode = BrowserLaunchMode.SystemPreferred, TitleMode = BrowserTitleMode.Show });
            }
        }
    }
}
