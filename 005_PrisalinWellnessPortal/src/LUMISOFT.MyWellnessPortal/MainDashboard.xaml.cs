/*
 * Builds the home dashboard page: at construction it asks the shared static view models to load
 * their data, binds the page to the practice-user view model and listens for taps on the list.
 * Each tapped item's PictureURL string picks which page to push onto the application's main
 * navigation stack, and three online features first check that the device reports internet access.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.ListView.XForms;
using Xamarin.Essentials;


namespace LUMISOFT.MyWellnessPortal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainDashboard : ContentPage
    {
       
        public MainDashboard( bool NavBar = false)
        {
            InitializeComponent();

            // Both load calls run before the binding context is assigned, so the bindings are
            // attached only after they return.
            MyWellness.VMPatientEducationalResourceStatic.LoadResources();
            MyWellness.VMPracticeUserStatic.LoadDashboard();
            this.BindingContext = MyWellness.VMPracticeUserStatic;
            DashboardList.ItemTapped += DashboardList_ItemTapped;
      
        }

        /// <summary>
        /// Dispatches on the tapped item's PictureURL string; a value matching none of the cases
        /// falls through the switch and nothing happens.
        /// </summary>
        private void DashboardList_ItemTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            var strPic = (e.ItemData as Prisalin.WellnessPortal.MyHelper.DashboardItem).PictureURL;
            switch (strPic)
            {
                case "MyDashboard":
                    // Pushes onto Application.Current.MainPage rather than this page's own
                    // Navigation, so each new page lands on the app's root navigation stack.
                    Application.Current.MainPage.Navigation.PushAsync(new MyDashboard());
                    break;
                case "MyBiometrics":
                    Application.Current.MainPage.Navigation.PushAsync(new MyBiometrics());
                    break;
                case "PreventiveCare":
                    Application.Current.MainPage.Navigation.PushAsync(new MyPreventiveCare());
                    break;
                case "HealthRisk":
                    Application.Current.MainPage.Navigation.PushAsync(new MyHealthRisks());
                    break;
                case "HealthManagement":
                    Application.Current.MainPage.Navigation.PushAsync(new MyHealthManagement());
                    break;
                case "MyChart":
                    Application.Current.MainPage.Navigation.PushAsync(new MyHealthChart());
                    break;
                case "MySymptomChecker":
                    // Only NetworkAccess.Internet passes; other Xamarin.Essentials states such as
                    // ConstrainedInternet or Local show the alert instead of opening the page.
                    if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                        Application.Current.MainPage.Navigation.PushAsync(new Prisalin.WellnessPortal.MySymptomAdvisor());
                    else
                        Application.Current.MainPage.DisplayAlert(MyWellness.AppName, "My Symton Advisor requires an internet connection", "OK");
                    break;
                case "MyCareTeam":
                    if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                        Application.Current.MainPage.Navigation.PushAsync(new MyCareTeam("Provider"));
                    else
                        Application.Current.MainPage.DisplayAlert(MyWellness.AppName, "My Care Team requires an internet connection", "OK");
                    break;
                case "FindADoctor":
                    if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                        Application.Current.MainPage.Navigation.PushAsync(new FindDoctor());
                    else
                        Application.Current.MainPage.DisplayAlert(MyWellness.AppName, "Find a Doctor requires an internet connection", "OK");
                    break;
            }
        }
    }
}
