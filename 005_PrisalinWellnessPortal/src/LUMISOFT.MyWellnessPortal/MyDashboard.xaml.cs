/*
 * Shows the wellness dashboard and routes its menu taps to other pages. Each time the page appears
 * it clears edit mode and, if online, starts a background reload of scheduled appointments without
 * waiting for it. The constructor adds an edit toolbar item and a demographics panel. The edit
 * item uses shared static view models to open demographics editing, at most once until the page
 * next appears.
 */
using Prisalin.WellnessPortal.MyControls.Visual;
using Prisalin.WellnessPortal.MyViews;
using static LUMISOFT.MyWellnessPortal.MyWellness;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Prisalin.WellnessPortal.MyViewModels;

namespace LUMISOFT.MyWellnessPortal
{
    public partial class MyDashboard : ContentPage
    {
        /// <summary>
        /// Blocks repeat edits: the toolbar command sets it true after the first tap, and
        /// OnAppearing resets it to false.
        /// </summary>
        public bool IsEditing { get; set; }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            IsEditing = false;

            try
            {
                if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                {
                    // The task is not awaited, so the page shows before loading ends, and the
                    // catch below only sees errors raised while starting the task.
                    _ = Task.Run(async () =>
                    {
                        await VMScheduleAppointmentStatic.OnLoadScheduleAppointments();
                    });                    
                }
            }
            catch
            {
                
            }
        }
        
        public MyDashboard()
        {            
            InitializeComponent();

            ToolbarItem tlbEditDashboard = new ToolbarItem
            {
                IconImageSource = "Edit",
                Command = new Command(async () =>
                {
                    if (!IsEditing)
                    {
                        // Delete mode is set on the shared observation view model before Edit is
                        // called.
                        VMPatientObservationStatic.ActiveTransactionMode = TransactionMode.Delete;
                        // Edits demographics for whichever patient is currently selected in the
                        // shared patient view model.
                        VMPatientObservationStatic.Edit(Prisalin.WellnessPortal.Enums.BindingModelType.Demographics, VMPatientStatic.SelectedPatient);
                        IsEditing = true;
                    }
                })
            };

            ToolbarItems.Add(tlbEditDashboard);

            // The demographics panel is built in code and placed in the first row of the dashboard
            // grid.
            MyDemographicsContainer _myDemographicsContainer = new MyDemographicsContainer();
            GridMyDashboard.Children.Add(_myDemographicsContainer);
            Grid.SetRow(_myDemographicsContainer, 0);
        }

        private async void OnMenu_Clicked(object sender, EventArgs e)
        {
            // The button's image name is used as the menu key.
            var _currentMenu = (sender as ExtendedButton).ButtonImage;

            switch (_currentMenu)
            {
                case "MyAppointment":
                    // Appointments open only with internet access; offline, the tap does nothing.
                    if(Connectivity.NetworkAccess == NetworkAccess.Internet)
                        await Navigation.PushAsync(new MyAppointments());

                    break;
                case "MyHealthInformation":
                    await Navigation.PushAsync(new MyHealthInformation());
                    break;
                case "MyHealthEducation":
                    await Navigation.PushAsync(new MyHealthEducation());

                    break;
                case "MyLab":
                    await Navigation.PushAsync(new MyLabResult());

                    break;
                case "MyImaging":
                    await Navigation.PushAsync(new MyDiagnosticResult());

                    break;
                // Messaging pushes an inline placeholder page holding a ComingSoon view.
                case "MyMessaging":
                    await Navigation.PushAsync(new ContentPage
                    {
                        Title = "My Messaging",
                        Content = new ComingSoon()
                    });
                    break;
                // Image names not listed above are ignored.
                default:
                    break;
            }
        }
    }
}
