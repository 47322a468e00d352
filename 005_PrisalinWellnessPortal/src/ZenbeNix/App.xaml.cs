/*
 * Sets up the application's shared state and first screen. The constructor merges the theme, font,
 * converter and style dictionaries into the app resources, creates the shared nursing view model,
 * builds a MyWellness instance in nursing-home mode, and shows a login page inside a navigation
 * page. A messaging-center handler for "OpenNHC247" later sends providers to the nursing home
 * dashboard and nurses to the practice location list. On start, the MyWellness background service
 * and App Center analytics and crash reporting are launched.
 */
using AppThemes;

using AsyncAwaitBestPractices.MVVM;

using FM;

using LiteDB;

using Prisalin.WellnessPortal.MyControls.Visual;
using Prisalin.WellnessPortal.MyInterfaces;


using Matcha.BackgroundService;

using Prisalin.WellnessPortal.MyModels;
using Prisalin.WellnessPortal.MyViewModels;
using Prisalin.WellnessPortal.MyViews;
using Prisalin.WellnessPortal.Styles;

using LUMISOFT.MyWellnessPortal;
using LUMISOFT.VitalCalculater;

using ZenbeNix.ViewModels;
using ZenbeNix.Views;

using Plugin.Fingerprint;
using Plugin.Fingerprint.Abstractions;

using Rg.Plugins.Popup.Events;
using Rg.Plugins.Popup.Interfaces.Animations;
using Rg.Plugins.Popup.Services;

using Rox.Xamarin.Video.Portable;

using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.ImageEditor;
using Syncfusion.XForms.MaskedEdit;
using Syncfusion.YouTubeRenderer;

using VirtualCare247.Views;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Plugin.AudioRecorder;

namespace ZenbeNix
{
	public partial class App : Application
	{
        /// <summary>
        /// Reads Application.Current, so it only works once an App instance exists.
        /// </summary>
        public static void AddResourceDictionary()
        {
            Current.Resources.MergedDictionaries.Add(new ThemeColors());
            Current.Resources.MergedDictionaries.Add(new AppConverters());
            Current.Resources.MergedDictionaries.Add(new ThemeFonts());
            Current.Resources.MergedDictionaries.Add(new ThemeFontIcons());
            Current.Resources.MergedDictionaries.Add(new AppControlStyle());
            Current.Resources.MergedDictionaries.Add(new AppThemes.ControlThemes());
        }

        /// <summary>
        /// Shared nursing view model, replaced with a new instance each time an App is constructed.
        /// </summary>
        public static NursingViewModel NursingViewModelStatic
        {
            get;
            set;
        }

        /// <summary>
        /// Readable anywhere, but the setter is internal, so only code in this assembly can assign
        /// it.
        /// </summary>
        public static string ApiKey
        {
            get;
            internal set;
        }


        public App(IMultiMediaPickerService _multiMediaPickerService )
		{
			InitializeComponent();

            // Resources are merged before MainPage is built at the end of the constructor, so
            // pages created afterwards can resolve them.
            AddResourceDictionary();

            NursingViewModelStatic = new NursingViewModel();


            MyWellness myWellness = new MyWellness(_multiMediaPickerService, new Mode("Nursing Home", AppModeType.NHC247), "Nursing Home");

            // The string payload is never read. Each message gets a fresh chat view model, but
            // only Provider and Nurse modes navigate anywhere.
            MessagingCenter.Subscribe<string>(this, "OpenNHC247", (BriefSummary) =>
            {
                MyWellness.ChatVMStatic = new ChatMessageViewModel();
                if (MyWellness.ActiveUserMode == UserMode.Provider)
                {
                    Current.MainPage.Navigation.PushAsync(new VirtualCare247.Views.NursingHomeDashboard());

                }
                else if (MyWellness.ActiveUserMode == UserMode.Nurse)
                {
                    Current.MainPage.Navigation.PushAsync(new PracticeLocationList());
                }


            });

            // Wrapping the login page in a NavigationPage gives Current.MainPage.Navigation the
            // stack that the later PushAsync calls rely on.
            MainPage = new NavigationPage(new CtrlMyLogin("LNHBackground"));
        }


        protected override void OnStart()
        {
            MyWellness.StartBackgroundService();
            Microsoft.AppCenter.AppCenter.Start("ios={ios-app-secret};" +
             "android={android-app-secret}", typeof(Microsoft.AppCenter.Analytics.Analytics), typeof(Microsoft.AppCenter.Crashes.Crashes));
            // Handle when your app starts
        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps
        }

        protected override void OnResume()
        {
            // Handle when your app resumes
        }
    }
}
