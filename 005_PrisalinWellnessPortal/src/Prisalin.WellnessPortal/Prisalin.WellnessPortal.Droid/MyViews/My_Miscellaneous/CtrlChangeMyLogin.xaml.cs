using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Net.Http;
using Newtonsoft.Json;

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
            //Set binding context
            BindingContext = MyWellness.VMPracticeUserStatic;
        }

        async void OnChangePassword(object sender, EventArgs e)
        {
            using (HttpClient client = new HttpClient())
            {
            
            }
        }
    }
}
