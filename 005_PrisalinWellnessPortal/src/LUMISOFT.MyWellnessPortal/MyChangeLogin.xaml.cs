
/*
 * Builds a page from its compiled XAML, hides the navigation bar and binds it to the shared
 * practice-user object held statically on MyWellness.
 */
using Syncfusion.SfGauge.XForms;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;

using System.Net.Http;
using Newtonsoft.Json;


using Syncfusion.XForms.BadgeView;


namespace LUMISOFT.MyWellnessPortal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyChangeLogin : ContentPage
    {
        public MyChangeLogin()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            // XAML bindings on this page resolve against that shared instance, not a page-owned
            // copy.
            this.BindingContext = MyWellness.VMPracticeUserStatic;
        }

    }
}
