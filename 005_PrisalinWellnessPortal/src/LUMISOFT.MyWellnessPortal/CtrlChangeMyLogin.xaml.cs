/*
 * Runs a popup where the user changes a password. The constructor resets fields on the shared
 * static practice-user view model and binds the page to it, so entered values land in that shared
 * object. OnChangePassword posts the user ID and the entered passwords as JSON to the
 * ChangePassword endpoint, shows the outcome in an alert, and closes the popup only on success.
 * OnCancel closes it without posting.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Net.Http;
using Newtonsoft.Json;
using Prisalin.WellnessPortal.MyModels;

namespace LUMISOFT.MyWellnessPortal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CtrlChangeMyLogin : Rg.Plugins.Popup.Pages.PopupPage
    {
        async void OnCancel(object sender, EventArgs e)
        {
            //Pop the controller
            await Rg.Plugins.Popup.Extensions.NavigationExtension.PopPopupAsync(Navigation);
        }

        public CtrlChangeMyLogin()
        {
            InitializeComponent();
            //Set default values
            MyWellness.VMPracticeUserStatic.ConfirmPassword = string.Empty;
            MyWellness.VMPracticeUserStatic.NewPassword = string.Empty;
            // A fresh model clears values left from an earlier use, because the static view model
            // outlives this page.
            MyWellness.VMPracticeUserStatic.registerCredentialsApiModel = new RegisterCredentialsApiModel();
            //Set binding context
            BindingContext = MyWellness.VMPracticeUserStatic;
        }

        async void OnChangePassword(object sender, EventArgs e)
        {
            using (HttpClient client = new HttpClient())
            {
                // the verified SMS code stands for the current password
                var passwords = MyWellness.VMPracticeUserStatic.registerCredentialsApiModel;
                // The anonymous object gives the JSON keys UserID, NewPassword (taken from the
                // model's Password) and ConfirmPassword.
                var json = JsonConvert.SerializeObject(new { MyWellness.VMPracticeUserStatic.UserID, NewPassword = passwords.Password, passwords.ConfirmPassword });
                try
                {
                    var response = await client.PostAsync(MyWellness.WebURI + "/api/ChangePassword", new StringContent(json, System.Text.Encoding.UTF8, "application/json"));
                    var result = JsonConvert.DeserializeObject<ApiResponse>(await response.Content.ReadAsStringAsync());
                    await DisplayAlert("Change Password", result.Successful ? "Your password has been changed." : result.ErrorMessage, "OK");
                    if (result.Successful)
                        await Rg.Plugins.Popup.Extensions.NavigationExtension.PopPopupAsync(Navigation);
                }
                catch (Exception)
                {
                    // A network error or an unreadable response lands here and leaves the popup
                    // open.
                    await DisplayAlert("Change Password", "Unable to change your password. Please try again.", "OK");
                }
            }
        }
    }
}
