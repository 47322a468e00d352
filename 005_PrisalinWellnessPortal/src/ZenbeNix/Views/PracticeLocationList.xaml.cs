/*
 * Lists practice locations from the shared provider view model. Tapping one makes it the active
 * location and opens the nursing home dashboard on the app's navigation stack.
 */
using FM;

using Prisalin.WellnessPortal.MyControls.Visual;
using Prisalin.WellnessPortal.MyModels;
using Prisalin.WellnessPortal.MyModels.ProviderToken;
using Prisalin.WellnessPortal.Styles;

using LUMISOFT.MyWellnessPortal;
using LUMISOFT.VitalCalculater;

using Syncfusion.ListView.XForms;
using Syncfusion.XForms.MaskedEdit;


using VirtualCare247.Views;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZenbeNix.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PracticeLocationList : ContentPage
    {
        public PracticeLocationList()
        {
            InitializeComponent();
            // Switches the shared chat service out of group mode whenever this page is created.
            MyWellness.VMPracticeUserStatic.ChatService.IsGroupChat = false;
            BindingContext = MyWellness.VMProviderStatic;
        }

        private void listView_ItemTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            // Tapped items that are not a PracticeLocation are ignored.
            if (e.ItemData is PracticeLocation selectedPracticeLocation)
            {
                // The location is stored before the push, so the dashboard is only created after
                // the selection is set.
                MyWellness.VMProviderStatic.ActivePracticeLocation = selectedPracticeLocation;
                Application.Current.MainPage.Navigation.PushAsync(new NursingHomeDashboard());
             
            }
        }

       
    }
}
