/*
 * Registers a new portal account from a form bound to the shared static view model
 * MyWellness.VMPracticeUserStatic. The constructor resets that model's password-strength colours
 * and checklist flags, gives it a fresh RegisterCredentialsApiModel and subscribes to its
 * PropertyChanged event, which OnDisappearing undoes. OnCreatePatient checks that the form is
 * filled in, copies the email into Username, posts the model as JSON to the register endpoint and
 * reports the returned ErrorMessage.
 */
using Prisalin.WellnessPortal.Extensions;
using Prisalin.WellnessPortal.MyHelper;
using Newtonsoft.Json;
using Plugin.Hud;
using System;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Prisalin.WellnessPortal.MyModels;
using PrisalinGo.MyModels.Res;

namespace LUMISOFT.MyWellnessPortal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserSubscription : ContentPage
    {
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // The view model is static and outlives the page, so removing the handler here stops
            // it from keeping a reference to this page once it leaves the screen.
            MyWellness.VMPracticeUserStatic.PropertyChanged -= RegisterCredentialsApiModel_PropertyChanged;
        }

        async void Cancel_Clicked(object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }

        public UserSubscription()
        {
            InitializeComponent();

            // The shared model keeps its state from earlier visits, so every indicator is set back
            // to its starting value here: grey strength bars and red checklist items.
            MyWellness.VMPracticeUserStatic.CanChangePassword = false;

            MyWellness.VMPracticeUserStatic.PasswordStrengthColor0 = "#C0C0C0";
            MyWellness.VMPracticeUserStatic.PasswordStrengthColor1 = "#C0C0C0";
            MyWellness.VMPracticeUserStatic.PasswordStrengthColor2 = "#C0C0C0";
            MyWellness.VMPracticeUserStatic.PasswordStrengthColor3 = "#C0C0C0";
            MyWellness.VMPracticeUserStatic.PasswordStrengthColor4 = "#C0C0C0";
            MyWellness.VMPracticeUserStatic.PasswordStrengthColor5 = "#C0C0C0";
            MyWellness.VMPracticeUserStatic.PasswordStrengthColor6 = "#C0C0C0";
            MyWellness.VMPracticeUserStatic.PasswordStrengthColor7 = "#C0C0C0";

            MyWellness.VMPracticeUserStatic.ContainsEightDigits = "Red";
            MyWellness.VMPracticeUserStatic.ContainsUpperCase = "Red";
            MyWellness.VMPracticeUserStatic.ContainsNumber = "Red";
            MyWellness.VMPracticeUserStatic.ContainsSpecialCharacter = "Red";
            MyWellness.VMPracticeUserStatic.ConfirmPassword = "Red";
            MyWellness.VMPracticeUserStatic.BothPasswordMatch = "Red";

            // A new credentials model discards any email or password typed on an earlier visit.
            MyWellness.VMPracticeUserStatic.registerCredentialsApiModel = new RegisterCredentialsApiModel();
            MyWellness.VMPracticeUserStatic.PropertyChanged += RegisterCredentialsApiModel_PropertyChanged;

            this.ToolbarItems.Add(new ToolbarItem { Text = "Cancel", Order = ToolbarItemOrder.Primary, Command = new Command(() =>
            {
                Navigation.PopAsync();
                
            }) });
            // Binding is set after the reset, so the form first reads the reset values.
            BindingContext = MyWellness.VMPracticeUserStatic;
        }

        void RegisterCredentialsApiModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The handler only reads CanChangePassword into a local and changes no state.
            var t = MyWellness.VMPracticeUserStatic.CanChangePassword;
        }

        async void OnCreatePatient(object sender, EventArgs args)
        {
            CrossHud.Current.Show();
            try
            {
                // Entries that hold only whitespace count as empty. The HUD is dismissed before
                // the alert because this path returns early and skips the dismissal at the end.
                if (string.IsNullOrWhiteSpace(MyWellness.VMPracticeUserStatic.registerCredentialsApiModel.Email)
                    || string.IsNullOrWhiteSpace(MyWellness.VMPracticeUserStatic.registerCredentialsApiModel.Password)
                    || string.IsNullOrWhiteSpace(MyWellness.VMPracticeUserStatic.registerCredentialsApiModel.ConfirmPassword))
                {
                    CrossHud.Current.Dismiss();
                    await Application.Current.MainPage.DisplayAlert("Alert", "Please complete the form", "OK");
                    return;
                }

                // The username sent to the server is the email address.
                MyWellness.VMPracticeUserStatic.registerCredentialsApiModel.Username = MyWellness.VMPracticeUserStatic.registerCredentialsApiModel.Email;
                var jsonData = JsonConvert.SerializeObject(MyWellness.VMPracticeUserStatic.registerCredentialsApiModel);


                // The client is created on first use and kept on MyWellness, so later submissions
                // reuse it.
                if (MyWellness.apiClient == null)
                    MyWellness.apiClient = new AppHttpClient();
                var response = await MyWellness.apiClient.Post($"{MyWellness.WebURI}/api/register", jsonData);
                var content = await response.Content.ReadAsStreamAsync();
                // The body is read as an ErrorMessage on every response. Its successful flag
                // chooses the branch, and its errorMessage supplies the text shown on failure.
                ErrorMessage Respond = Utilities.DeserializeJsonFromStream<ErrorMessage>(content);

                if (Respond.successful == true)
                {
                    await DisplayAlert(
                             "Congratulations",
                             $"Your Prisalin Wellness Portal account has created.\nPlease check your email and activate the account.",
                             "OK");
                    await Navigation.PopAsync();
                }
                else
                {
                     await DisplayAlert("Alert", Respond.errorMessage, "OK");
                }


            }
            catch (Exception er)
            {
                // Any exception thrown while posting or reading the response is shown with its
                // message, and control then falls through to the dismissal below.
                await DisplayAlert(
             "We are sorry",
             er.Message+".Please try again...",
             "OK");
            }
            // This line is reached after success, after a failure reported by the server, or after
            // a caught exception, so the HUD closes on each of those paths.
            CrossHud.Current.Dismiss();
        }
    }
}
