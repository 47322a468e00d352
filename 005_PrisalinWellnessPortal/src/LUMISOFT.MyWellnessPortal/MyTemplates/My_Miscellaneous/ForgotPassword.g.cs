using System.Net.Http;
using Xamarin.Forms;
using Prisalin.WellnessPortal.MyModels;

namespace LUMISOFT.MyWellnessPortal.MyTemplates.My_Miscellaneous {
    
    
    [Xamarin.Forms.Xaml.XamlCompilationAttribute(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class ForgotPassword : global::Xamarin.Forms.ContentPage {
        
        private async void OnCancel(object sender, System.EventArgs e)
        {
            await Navigation.PopAsync();
        }

        private async void OnSendEmail(object sender, System.EventArgs args)
        {
            if (EntryEmailAddress.Text != null & EntryEmailAddress.Text != string.Empty)
            {
                ApiResponse apiResult = null;

                using (HttpClient client = new HttpClient())
                {
                    Plugin.Hud.CrossHud.Current.Show();

                    try
                    {
                        ForgotPasswordViewModel vm = new ForgotPasswordViewModel();
                        vm.Email = EntryEmailAddress.Text;
                        var jsonVm = Newtonsoft.Json.JsonConvert.SerializeObject(vm);
                        var r2 = await client.PostAsync(MyWellness.WebURI + "/api/ForgotPassword", new StringContent(jsonVm, System.Text.Encoding.UTF8, "application/json"));
                        var streamJson = await r2.Content.ReadAsStreamAsync();
                        apiResult = Prisalin.WellnessPortal.Extensions.Utilities.DeserializeJsonFromStream<ApiResponse>(streamJson);
                    }
                    catch (System.Exception)
                    {
                        apiResult = new ApiResponse { ErrorMessage = "Unable to send the email. Please try again." };
                    }

                    Plugin.Hud.CrossHud.Current.Dismiss();
                }

                if (apiResult.Successful ==  true)
                {
                    await DisplayAlert("Forgot Password", "Please check your email and follow the instructions.", "OK");
                }
                else
                {
                    await DisplayAlert("Forgot Password", apiResult.ErrorMessage, "OK");
                    return;
                }
            }
            else
            {
                await DisplayAlert("Alert", "Please enter email address.", "OK");
                return;
            }

            await Navigation.PopAsync();
        }

        public ForgotPassword()
        {
            InitializeComponent();

            var cancelButton = new ToolbarItem
            {
                Text = "Cancel",
                Command = new Command(async () =>
                {
                    await Navigation.PopAsync();
                })
            };

            ToolbarItems.Add(cancelButton);
        }
    }
}
