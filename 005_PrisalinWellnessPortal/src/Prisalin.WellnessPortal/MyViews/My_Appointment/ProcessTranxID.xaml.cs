/*
 * Popup page that takes a transaction ID for a payment type, checks it against the API for the
 * currently selected patient and, if the check passes, posts the active virtual appointment's
 * schedule and closes itself. The ID is read from the TransactionIDMask field. Progress is shown
 * through the shared HUD, and the HUD is dismissed on every outcome.
 */
namespace Prisalin.WellnessPortal.MyViews.My_Appointment {
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    
    
    [Xamarin.Forms.Xaml.XamlCompilationAttribute(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class ProcessTranxID : global::Rg.Plugins.Popup.Pages.PopupPage {
        
        protected override void OnAppearing() {
            base.OnAppearing();
            // Gives the mask field focus as the popup appears, so the user can type the ID
            // straight away.
            TransactionIDMask.Focus();
        }
        
        public ProcessTranxID(Prisalin.WellnessPortal.MyModels.PaymentsType paymentsType) {
            this.InitializeComponent();
            // The XAML bindings on this page read from the passed payment type.
            this.BindingContext = paymentsType;
        }
        
        private async void BtnProcessTranx_Clicked(object sender, System.EventArgs e) {
            try
            {
                Plugin.Hud.CrossHud.Current.Show();
                System.Net.Http.HttpResponseMessage result = await LUMISOFT.MyWellnessPortal.MyWellness.apiClient
                                                                                 .GetAsync($@"/api/TransationMasters?TranxID={TransactionIDMask.Value
                                                                                             }&PatientID={LUMISOFT.MyWellnessPortal.MyWellness.VMPatientStatic.SelectedPatient.PatientDemographicsID}");

                if (result.IsSuccessStatusCode)
                {
                    Plugin.Hud.CrossHud.Current.Dismiss();
                    var apiResponse = Prisalin.WellnessPortal.Extensions.Utilities
                                              .DeserializeJsonFromStream<Prisalin.WellnessPortal.MyModels.ApiResponse>(await result.Content
                                                                                                                         .ReadAsStreamAsync());
                    // A success status code is not enough on its own; the response body's
                    // Successful flag decides whether the appointment is scheduled.
                    if (apiResponse.Successful)
                    {
                        // Serializes the active virtual appointment's ScheduleAppointment to JSON.
                        // The popup is only closed after this post has been awaited.
                        await LUMISOFT.MyWellnessPortal.MyWellness.apiClient.Post("/api/ScheduleAppointments", Newtonsoft.Json.JsonConvert.SerializeObject(LUMISOFT.MyWellnessPortal.MyWellness.VMPracticeUserStatic.ActiveVirtualAppointment.ScheduleAppointment));
                        // The popup is removed on the main thread because it changes the UI.
                        Device.BeginInvokeOnMainThread(async() => {
                            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
                        });
                    }
                    else
                    {
                        await Application.Current.MainPage
                                         .DisplayAlert(LUMISOFT.MyWellnessPortal.MyWellness.AppMode.AppName, apiResponse.ErrorMessage, "OK");
                    }
                }
                else
                {
                    // On a non-success status the spinner is hidden and no message is shown.
                    Plugin.Hud.CrossHud.Current.Dismiss();
                }
            }
            catch
            {
                // Any exception hides the spinner and ends the handler without further action.
                Plugin.Hud.CrossHud.Current.Dismiss();
            }
        }
    }
}
