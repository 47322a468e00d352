/*
 * Builds a two-level tappable menu for the video conference screen: a Syncfusion list starts on a
 * dashboard of category buttons, and tapping a category replaces the list's items with that
 * category's sub-buttons. Tapping certain sub-buttons instead opens a popup through
 * Rg.Plugins.Popup's PopupNavigation, with a measurement or health-record view wrapped in a
 * VideoConferenceDialog. GetMenus supplies every item list and also sets the FAB element's
 * visibility: shown on each submenu, hidden on the dashboard. MenuList_ItemTapped chooses its
 * action only by matching the tapped item's ButtonText, so labels built in GetMenus must match the
 * handler's strings exactly. BackMenu returns the list to the dashboard.
 */
using LUMISOFT.MyWellnessPortal;
using Prisalin.WellnessPortal.MyViews.My_Reports.ProviderDocumentViewer;
using Rg.Plugins.Popup.Services;
using Syncfusion.ListView.XForms;
using System;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Prisalin.WellnessPortal.MyModels;

namespace Prisalin.WellnessPortal.MyViews.My_Provider_Video_Conf
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SlideUpMenuView : ContentPage
    {
        #region Constructor
        /// <summary>
        /// Sets up the page so the dashboard menu is showing and taps are routed to
        /// MenuList_ItemTapped.
        /// </summary>
        public SlideUpMenuView()
        {
            // Must run first: it creates the XAML elements MenuList and FAB, and GetMenus below
            // writes to FAB.
            InitializeComponent();
            List<ImageButton> imageButtons = new List<ImageButton>();
            // Starting on the dashboard also hides FAB, because GetMenus sets FAB.IsVisible to
            // false for MenuType.Dashboard.
            MenuList.ItemsSource = GetMenus(MenuType.Dashboard);
            // The handler is attached once here, so the same handler serves every menu level as
            // ItemsSource is swapped.
            MenuList.ItemTapped += MenuList_ItemTapped;
            // Base height is 125; on Android 50 more is added below, so the request becomes 175
            // there and stays 125 elsewhere.
            HeightRequest = 125;
            // Compares against the literal platform string "Android", which must match
            // Device.RuntimePlatform's value exactly.
            if (Device.RuntimePlatform == "Android")
            {
                HeightRequest = HeightRequest + 50;
            }
        }

        StackLayout Menus = new StackLayout { Orientation = StackOrientation.Vertical };

        /// <summary>
        /// Handles a tap at either menu level by comparing e.ItemData's ButtonText against fixed
        /// labels in an if/else chain. Category labels swap MenuList.ItemsSource to a submenu; leaf
        /// labels build a view, wrap it in a VideoConferenceDialog and push it as an animated
        /// popup. A label that matches no branch, such as "Chemistry" or "Radiology", runs through
        /// every test and leaves the page unchanged. Being async void, any exception thrown while
        /// pushing a popup is not returned to a caller.
        /// </summary>
        private async void MenuList_ItemTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            // The safe cast gives null when the tapped data is not a MenuItems, and the early
            // return then makes the tap a no-op.
            var item = e.ItemData as MenuItems;
            if (item == null)
            {
                return;
            }
             
            // One padding object is created per tap and becomes the BindingContext of whichever
            // dialog is built, with a default top inset of 500.
            CustomPadding padding = new CustomPadding { Pads = new Thickness(0,500,0,0)};
            VideoConferenceDialog content; 
            // Matching is case-sensitive and exact, so "Biometrics" here must equal the ButtonText
            // set for the dashboard item in GetMenus.
            if (item.ButtonText == "Biometrics")
            { 
                MenuList.ItemsSource = GetMenus(MenuType.Biometrics);
            }
            else if (item.ButtonText == "Health Information")
            { 
                MenuList.ItemsSource = GetMenus(MenuType.HealthInformation);
            }
            else if (item.ButtonText == "Labs")
            {
               MenuList.ItemsSource = GetMenus(MenuType.Labs);
            }
            else if (item.ButtonText == "Imaging")
            {
                MenuList.ItemsSource = GetMenus(MenuType.Imaging);
            }
            else if (item.ButtonText == "Preventive Care")
            {
                MenuList.ItemsSource = GetMenus(MenuType.Imaging);
            }
            else if (item.ButtonText == "Health Management")
            {
                MenuList.ItemsSource = GetMenus(MenuType.HealthManagement);
            }
            else if (item.ButtonText == "Pulse")
            {
                // Each biometric branch creates a new container view per tap, so no view state
                // carries from one popup to the next.
                MyHeartRateContainer pulse = new MyHeartRateContainer(); 
                // This constructor overload takes the single view plus a Thickness; the Pulse,
                // Temperature and Respiratory Rate branches pass a top of 300, Blood Pressure
                // passes 250.
                content = new VideoConferenceDialog(pulse, new Thickness(0, 300, 0, 0))
                {
                    BindingContext = padding,
                };
                // Awaited so the handler resumes only after the popup push completes; the true
                // argument requests the animated push.
                await PopupNavigation.Instance.PushAsync(content, true);
            }
            else if (item.ButtonText == "Blood Pressure")
            {
                MyBloodPressureContainer BP = new MyBloodPressureContainer();
                content = new VideoConferenceDialog(BP, new Thickness(0, 250, 0, 0))
                {
                    BindingContext = padding,
                };
                await PopupNavigation.Instance.PushAsync(content, true);
            }
            else if (item.ButtonText == "Temperature")
            {
                MyTemperatureContainer Temperature = new MyTemperatureContainer();
                content = new VideoConferenceDialog(Temperature, new Thickness(0, 300, 0, 0))
                {
                    BindingContext = padding,
                };
                await PopupNavigation.Instance.PushAsync(content, true);
            }
            else if (item.ButtonText == "Respiratory Rate")
            {
                MyRespiratoryRateContainer RespiratoryRate = new MyRespiratoryRateContainer();
                content = new VideoConferenceDialog(RespiratoryRate, new Thickness(0, 300, 0, 0))
                {
                    BindingContext = padding,
                };
                await PopupNavigation.Instance.PushAsync(content, true);
            }
            else if (item.ButtonText == "Body Weight")
            {
                MyBodyWeightContainer BodyWeight = new MyBodyWeightContainer();
                // Only the Body Weight branch changes the shared padding, lowering its top inset
                // from the default 500 to 160 before it is bound to the dialog.
                padding.Pads = new Thickness(0, 160, 0, 0);
                content = new VideoConferenceDialog(BodyWeight, new Thickness(0, 300, 0, 0))
                {
                    BindingContext = padding,
                };
                await PopupNavigation.Instance.PushAsync(content, true);
            }
            else if (item.ButtonText == "Problems")
            {
                // Health-record branches pass a list of ContentView with one entry to a different
                // dialog overload that also takes a bool, here false.
                List<ContentView> ViewSectionOne = new List<ContentView>();
                // The BindingModelType argument selects which record kind HealthInfoList receives:
                // Problem here, Allergy and Medication in the two branches below.
                ViewSectionOne.Add(new HealthInfoList(Prisalin.WellnessPortal.Enums.BindingModelType.Problem) { BackgroundColor = Color.White });

                 // All list-based dialogs here use a top Thickness of 350 while their
                 // BindingContext still carries the default 500 padding.
                 content = new VideoConferenceDialog(ViewSectionOne, false, new Thickness(0,350,0,0))
                {
                    BindingContext = padding,
                };
                await PopupNavigation.Instance.PushAsync(content, true);
            }
            else if(item.ButtonText == "Allergies")
            {
                List<ContentView> ViewSectionOne = new List<ContentView>();
                ViewSectionOne.Add(new HealthInfoList(Prisalin.WellnessPortal.Enums.BindingModelType.Allergy) { BackgroundColor = Color.White });

                content = new VideoConferenceDialog(ViewSectionOne, false, new Thickness(0, 350, 0, 0))
                {
                    BindingContext = padding,
                };
                await PopupNavigation.Instance.PushAsync(content, true);
            }
            else if(item.ButtonText == "Medications")
            {
                List<ContentView> ViewSectionOne = new List<ContentView>();
                ViewSectionOne.Add(new HealthInfoList(Prisalin.WellnessPortal.Enums.BindingModelType.Medication) { BackgroundColor = Color.White });

                content = new VideoConferenceDialog(ViewSectionOne, false, new Thickness(0, 350, 0, 0))
                {
                    BindingContext = padding,
                };
                await PopupNavigation.Instance.PushAsync(content, true);
            }
            else if (item.ButtonText == "Immunization")
            {
                List<ContentView> ViewSectionOne = new List<ContentView>();
                // Immunization and Family Hx follow the same list pattern but use their own views
                // instead of HealthInfoList.
                ViewSectionOne.Add(new MyImmunization() { BackgroundColor = Color.White });

                content = new VideoConferenceDialog(ViewSectionOne, false, new Thickness(0, 350, 0, 0))
                {
                    BindingContext = padding,
                };
                await PopupNavigation.Instance.PushAsync(content, true);
            }
            else if (item.ButtonText == "Social Hx")
            { 
            }
            else if (item.ButtonText == "Family Hx")
            { 
                List<ContentView> ViewSectionOne = new List<ContentView>();
                ViewSectionOne.Add(new FamilyHxTemplate() { BackgroundColor = Color.White });

                content = new VideoConferenceDialog(ViewSectionOne, false, new Thickness(0, 350, 0, 0))
                {
                    BindingContext = padding,
                };
                await PopupNavigation.Instance.PushAsync(content, true);
            }
        }

        /// <summary>
        /// Has only a private setter and nothing in this class assigns it, so reads from outside
        /// return whatever the class sets elsewhere.
        /// </summary>
        public GroupReports PatientReports { get; private set; }

        /// <summary>
        /// Returns a new list for the requested menu type and, as a side effect, sets
        /// FAB.IsVisible, so it must be called after InitializeComponent. A MenuType without a case
        /// returns an empty list and leaves FAB as it was.
        /// </summary>
        public List<MenuItems> GetMenus(MenuType menuType)
        {
            List<MenuItems> viewMenus = new List<MenuItems>();
            switch (menuType)
            {
                case MenuType.Dashboard:
                    // Widths scale with MyWellness.ScreenWidth: with a width of 400 each button is
                    // 400 / 4 = 100 wide, so about four fit in a row.
                    viewMenus.Add(new MenuItems { ButtonWidth = MyWellness.ScreenWidth / 4, ButtonBackground = Color.FromHex("#D5503F"), ButtonHeight = 45, ButtonText = "Biometrics", ButtonImage = "Biometrics" });
                    viewMenus.Add(new MenuItems { ButtonWidth = MyWellness.ScreenWidth / 4, ButtonBackground = Color.FromHex("#F6931E"), ButtonHeight = 45, ButtonText = "Health Information", ButtonImage = "HealthInformation" });
                    viewMenus.Add(new MenuItems { ButtonWidth = MyWellness.ScreenWidth / 4, ButtonBackground = Color.FromHex("#0A4974"), ButtonHeight = 45, ButtonText = "Health Management", ButtonImage = "HealthManagement" });
                    // On the dashboard the first three buttons are 45 high and Labs and Imaging
                    // are 35; every submenu item uses 35.
                    viewMenus.Add(new MenuItems { ButtonWidth = MyWellness.ScreenWidth / 4, ButtonBackground = Color.FromHex("#9C2249"), ButtonHeight = 35, ButtonText = "Labs", ButtonImage = "MyLab" });
                    viewMenus.Add(new MenuItems { ButtonWidth = MyWellness.ScreenWidth / 4, ButtonBackground = Color.FromHex("#336C27"), ButtonHeight = 35, ButtonText = "Imaging", ButtonImage = "MyUltrasound" });
                    // The dashboard is the one case that hides FAB; every submenu case below shows
                    // it.
                    FAB.IsVisible = false;
                    break;

                case MenuType.Biometrics:
                    // These ButtonText values are the exact strings MenuList_ItemTapped tests to
                    // choose which biometric container opens.
                    viewMenus.Add(new MenuItems { ButtonWidth = MyWellness.ScreenWidth / 4, ButtonBackground = Color.FromHex("#D5503F"), ButtonHeight = 35, ButtonText = "Pulse", ButtonImage = "MyHeartRate" });
                    viewMenus.Add(new MenuItems { ButtonWidth = MyWellness.ScreenWidth / 4, ButtonBackground = Color.FromHex("#F6931E"), ButtonHeight = 35, ButtonText = "Blood Pressure", ButtonImage = "MyBloodPressure" });
                    viewMenus.Add(new MenuItems { ButtonWidth = MyWellness.ScreenWidth / 4, ButtonBackground = Color.FromHex("#167067"), ButtonHeight = 35, ButtonText = "Temperature", ButtonImage = "MyTemperature" });
                    viewMenus.Add(new MenuItems { ButtonWidth = MyWellness.ScreenWidth / 4, ButtonBackground = Color.FromHex("#0A4974"), ButtonHeight = 35, ButtonText = "Respiratory Rate", ButtonImage = "MyRespiratoryRate" });
                    viewMenus.Add(new MenuItems { ButtonWidth = MyWellness.ScreenWidth / 4, ButtonBackground = Color.FromHex("#9C2249"), ButtonHeight = 35, ButtonText = "Body Weight", ButtonImage = "MyBodyWeight" });
                    FAB.IsVisible = true;
                    break;
                case MenuType.HealthInformation:
                    // Social Hx is listed here but its branch in MenuList_ItemTapped contains no
                    // statements, so tapping it changes nothing.
                    viewMenus.Add(new MenuItems { ButtonWidth = MyWellness.ScreenWidth / 4, ButtonBackground = Color.FromHex("#D5503F"), ButtonHeight = 35, ButtonImage = "MyHealthProblem", ButtonText = "Problems" });
                    viewMenus.Add(new MenuItems { ButtonWidth = MyWellness.ScreenWidth / 4, ButtonBackground = Color.FromHex("#F6931E"), ButtonHeight = 35, ButtonImage = "MyAllergy", ButtonText = "Allergies" });
                    viewMenus.Add(new MenuItems { ButtonWidth = MyWellness.ScreenWidth / 4, ButtonBackground = Color.FromHex("#167067"), ButtonHeight = 35, ButtonImage = "MyMedication", ButtonText = "Medications" });
                    viewMenus.Add(new MenuItems { ButtonWidth = MyWellness.ScreenWidth / 4, ButtonBackground = Color.FromHex("#0A4974"), ButtonHeight = 35, ButtonImage = "MyImmunization", ButtonText = "Immunization" });
                    viewMenus.Add(new MenuItems { ButtonWidth = MyWellness.ScreenWidth / 4, ButtonBackground = Color.FromHex("#9C2249"), ButtonHeight = 35, ButtonImage = "MySocialHistory", ButtonText = "Social Hx" });
                    viewMenus.Add(new MenuItems { ButtonWidth = MyWellness.ScreenWidth / 4, ButtonBackground = Color.FromHex("#336C27"), ButtonHeight = 35, ButtonImage = "MyFamilyHistory", ButtonText = "Family Hx" });
                    FAB.IsVisible = true;
                    break;
                case MenuType.Labs:
                    // No branch in MenuList_ItemTapped matches these lab labels or the imaging
                    // labels below.
                    viewMenus.Add(new MenuItems { ButtonWidth = MyWellness.ScreenWidth / 4, ButtonBackground = Color.FromHex("#D5503F"), ButtonHeight = 35, ButtonImage = "MyChemistry", ButtonText = "Chemistry" });
                    viewMenus.Add(new MenuItems { ButtonWidth = MyWellness.ScreenWidth / 4, ButtonBackground = Color.FromHex("#F6931E"), ButtonHeight = 35, ButtonImage = "MyHematology", ButtonText = "Hematology" });
                    viewMenus.Add(new MenuItems { ButtonWidth = MyWellness.ScreenWidth / 4, ButtonBackground = Color.FromHex("#167067"), ButtonHeight = 35, ButtonImage = "MyMicrobiology", ButtonText = "Microbiology" });
                    viewMenus.Add(new MenuItems { ButtonWidth = MyWellness.ScreenWidth / 4, ButtonBackground = Color.FromHex("#0A4974"), ButtonHeight = 35, ButtonImage = "MyMiscellaneous", ButtonText = "Miscellaneous" });
                    FAB.IsVisible = true;
                    break;
                case MenuType.Imaging:
                    viewMenus.Add(new MenuItems { ButtonWidth = MyWellness.ScreenWidth / 4, ButtonBackground = Color.FromHex("#D5503F"), ButtonHeight = 35, ButtonImage = "MyImaging", ButtonText = "Radiology" });
                    viewMenus.Add(new MenuItems { ButtonWidth = MyWellness.ScreenWidth / 4, ButtonBackground = Color.FromHex("#F6931E"), ButtonHeight = 35, ButtonImage = "MyCT", ButtonText = "CT/MRI" });
                    viewMenus.Add(new MenuItems { ButtonWidth = MyWellness.ScreenWidth / 4, ButtonBackground = Color.FromHex("#167067"), ButtonHeight = 35, ButtonImage = "MyUltrasound", ButtonText = "Ultrasound" });
                    viewMenus.Add(new MenuItems { ButtonWidth = MyWellness.ScreenWidth / 4, ButtonBackground = Color.FromHex("#0A4974"), ButtonHeight = 35, ButtonImage = "MyCardiology", ButtonText = "Cardiology" });
                    FAB.IsVisible = true;
                    break;
                case MenuType.HealthManagement:
                    // Dividing by 1.8 makes these two buttons much wider: with a screen width of
                    // 400 each is about 222.2, so they take rows of their own instead of sitting
                    // four across.
                    viewMenus.Add(new MenuItems { ButtonWidth = MyWellness.ScreenWidth / 1.8, ButtonBackground = Color.FromHex("#D5503F"), ButtonHeight = 35, ButtonImage ="MyDiabeticRisk", ButtonText = "Diabetes" });
                    viewMenus.Add(new MenuItems { ButtonWidth = MyWellness.ScreenWidth / 1.8, ButtonBackground = Color.FromHex("#F6931E"), ButtonHeight = 35, ButtonImage = "MyHeartRate", ButtonText = "Hypertension" });
                    FAB.IsVisible = true;
                    break; 
            }
            // A fresh list is returned on each call, so assigning it to ItemsSource replaces the
            // previous menu instead of adding to it.
            return viewMenus;
        }
        #endregion


        /// <summary>
        /// Event handler that resets the list to the dashboard, which also hides FAB through
        /// GetMenus; it contains no await, so it completes synchronously.
        /// </summary>
        private async void BackMenu(object sender, EventArgs args)
        {
            MenuList.ItemsSource = GetMenus(MenuType.Dashboard);
        }
    }
}
