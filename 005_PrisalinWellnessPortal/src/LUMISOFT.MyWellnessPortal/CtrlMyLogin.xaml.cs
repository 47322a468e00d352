/*
 * Signs a user in from one page, where the chosen role decides the path: a patient goes through
 * VMPracticeUserStatic.OnLogin and, once accepted, has observations and health data loaded before
 * WelcomeScreen is pushed, while a provider or nurse goes through OnLoginProvider. The role list
 * is built once in the constructor from the app mode. The selected role also picks the storage
 * slot that OnAppearing reads to prefill the user id and that a successful sign-in writes.
 * MyWellness.ActiveUserMode and LoginMode are set before each sign-in call, and the other buttons
 * push the forgot-password, registration and code-verification pages.
 */
using System;
using System.Collections.Generic;
using LUMISOFT.MyWellnessPortal.MyTemplates.My_Miscellaneous;
using Prisalin.WellnessPortal.Enums;
using Prisalin.WellnessPortal.MyModels;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LUMISOFT.MyWellnessPortal
{
    /// <summary>
    /// The sign-in page: user id, password and the role (the roles the app's flavour offers); links to forgot password, registration and the SMS code.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CtrlMyLogin : ContentPage
    {
        public CtrlMyLogin(string backgroundImage)
        {
            InitializeComponent();
            BackgroundImageSource = backgroundImage;
            LblAppName.Text = MyWellness.AppName;
            var roles = new List<LoginModeOption>();
            // NHC247 offers Provider and Nurse, and every other mode offers Patient and Provider,
            // so Provider is always in the list.
            if (MyWellness.AppMode.AppType != AppModeType.NHC247)
                roles.Add(new LoginModeOption { Name = "Patient" });
            roles.Add(new LoginModeOption { Name = "Provider" });
            if (MyWellness.AppMode.AppType == AppModeType.NHC247)
                roles.Add(new LoginModeOption { Name = "Nurse" });
            RolePicker.ItemsSource = roles;
            // Preselects the role whose name equals the stored LoginMode, or the first role when
            // none matches.
            RolePicker.SelectedItem = roles.Find(r => r.Name == MyWellness.LoginMode) ?? roles[0];
        }

        /// <summary>The user id kept on the device by the last sign-in of the chosen role (no password is kept).</summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Prefills only an empty field, so an id the user already typed is kept when the page
            // reappears.
            if (string.IsNullOrEmpty(EntryUserId.Text))
                EntryUserId.Text = await MyWellness.VMPracticeUserStatic.GetStoredDataAsync(StorageOf(((LoginModeOption)RolePicker.SelectedItem).Name), null);
        }

        /// <summary>
        /// Provider and Nurse share one slot, because any role other than Patient maps to
        /// ProviderCredentials.
        /// </summary>
        static StorageMode StorageOf(string role) => role == "Patient" ? StorageMode.UserCredentials : StorageMode.ProviderCredentials;

        async void OnLogin(object sender, EventArgs e)
        {
            var userId = EntryUserId.Text ?? "";
            var password = EntryPassword.Text ?? "";
            var role = ((LoginModeOption)RolePicker.SelectedItem).Name;
            // Null entries became empty strings above, so whitespace-only input is rejected here
            // as well.
            if (userId.Trim() == "" || password.Trim() == "")
            {
                await DisplayAlert(MyWellness.AppName, "Please enter your User ID and Password", "OK");
                return;
            }
            if (role == "Patient")
            {
                MyWellness.ActiveUserMode = UserMode.Patient;
                MyWellness.LoginMode = "Patient";
                // The modes are set before the call, so they hold the patient values whatever
                // result comes back.
                switch (await MyWellness.VMPracticeUserStatic.OnLogin(false, userId, password))
                {
                    case LoginResult.Accept:
                        EntryPassword.Text = string.Empty;
                        // The id is stored under the role's slot, which OnAppearing reads back to
                        // prefill the next sign-in.
                        await MyWellness.VMPracticeUserStatic.StoreUserDataAsync(StorageOf(role), userId, userId);
                        // the signed-in patient's record (readings, insurance, history, documents) for the dashboard, as a provider's pick loads it
                        await MyWellness.VmObservationStatic.LoadObservations();
                        await MyWellness.VMPatientHealthStatic.LoadPatientHealth();
                        await Navigation.PushAsync(new WelcomeScreen());
                        break;
                    case LoginResult.PendingProfile:
                        await Navigation.PushAsync(new PendingUserProfile());
                        break;
                    case LoginResult.NetworkIssue:
                        await DisplayAlert(MyWellness.AppName, "Please check your internet connection", "OK");
                        break;
                    default:
                        await DisplayAlert(MyWellness.AppName, "Invalid User Name and Password", "OK");
                        break;
                }
                return;
            }
            // Only non-patient roles reach this point: Nurse maps to UserMode.Nurse and the
            // LoginMode text "Nursing Home", and every other role maps to Provider.
            MyWellness.ActiveUserMode = role == "Nurse" ? UserMode.Nurse : UserMode.Provider;
            MyWellness.LoginMode = role == "Nurse" ? "Nursing Home" : "Provider";
            await MyWellness.VMPracticeUserStatic.OnLoginProvider(userId, password);
            // Success is judged by the access token after the call, and only then is the password
            // cleared and the id stored.
            if (MyWellness._ProviderAuthTokenDetail.AccessToken != null)
            {
                EntryPassword.Text = string.Empty;
                await MyWellness.VMPracticeUserStatic.StoreUserDataAsync(StorageOf(role), userId, userId);
            }
        }

        async void OnForgotPassword(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new ForgotPassword());
        }

        async void OnRegister(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new UserSubscription());
        }

        /// <summary>The SMS code sent for the user id typed above: CodeVerification, then the new password.</summary>
        async void OnVerificationCode(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(EntryUserId.Text))
            {
                await DisplayAlert(MyWellness.AppName, "Please enter your User ID", "OK");
                return;
            }
            // The trimmed id is set on the shared view model before the popup is pushed, so it is
            // in place when the popup opens.
            MyWellness.VMPracticeUserStatic.UserID = EntryUserId.Text.Trim();
            await Navigation.PushPopupAsync(new CodeVerification());
        }
    }
}
