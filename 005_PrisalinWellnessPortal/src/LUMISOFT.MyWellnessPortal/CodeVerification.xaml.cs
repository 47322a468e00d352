/*
 * Verifies an SMS code for the current practice user from a popup. The code and the user's ID go
 * to the web API's user verification endpoint. A 200 reply closes this popup and opens
 * CtrlChangeMyLogin. Any other status shows the server's reply text, and a thrown request error
 * shows its message.
 */
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LUMISOFT.MyWellnessPortal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CodeVerification : PopupPage
    {
        public CodeVerification()
        {
            InitializeComponent();
            // The shared static practice user view model is bound here, and its UserID is the one
            // sent with the code.
            this.BindingContext = MyWellness.VMPracticeUserStatic;
           
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Puts the cursor in the code entry as soon as the popup shows.
            VerficationEntryBox.Focus();
        }
        private async void OnVerfication(object sender, EventArgs e)
        {
            // A blank or whitespace-only code returns without a request or any message.
            if (!string.IsNullOrEmpty(VerficationEntryBox.Text) & !string.IsNullOrWhiteSpace(VerficationEntryBox.Text))
            {
                using (var client = new System.Net.Http.HttpClient())
                {
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    // The code and user ID travel in the query string, so the POST body is empty.
                    var _url = MyWellness.WebURI + string.Format("/api/voip/UserVerfication?smscode={0}&UserID={1}", VerficationEntryBox.Text,  MyWellness.VMPracticeUserStatic.UserID);
                    HttpResponseMessage response;
                    string verficationresult;
                    try
                    {
                        response = await client.PostAsync(_url, new StringContent(string.Empty, Encoding.UTF8, "application/json"));

                        verficationresult = await response.Content.ReadAsStringAsync();
                    }
                    catch (Exception ex)
                    {
                        await DisplayAlert(MyWellness.AppMode.AppName ?? "", ex.Message, "OK");
                        return;
                    }
                    // Only status 200 counts as success; any other status, including other 2xx
                    // codes, shows the body as an error.
                    if (response.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        // This popup is closed before the login-change popup is pushed, so it does
                        // not stay on the stack beneath it.
                        await Navigation.PopPopupAsync(true);
            
                        var item = new CtrlChangeMyLogin();
                        await Navigation.PushPopupAsync(item, true);
                    }
                    else
                    {
                        await DisplayAlert(MyWellness.AppMode.AppName ?? "", verficationresult, "OK");
                    }
                }
            }

        }
        private async void OnCancel(object sender, EventArgs e)
        {
            await Navigation.PopPopupAsync(true);
        }
    }
}
