/*
 * First step of a two-step add-device flow, shown as a popup. A picker popup writes the chosen
 * name into this page's DeviceName field. The save button then opens step 2 and hands it this page
 * so it can copy that name. Both popups are pushed on the application's main page navigation.
 */
using Rg.Plugins.Popup.Extensions;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LUMISOFT.MyWellnessPortal.My_Templates.My_Mis
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddImplantedDeviceStep1: Rg.Plugins.Popup.Pages.PopupPage
    {

        private async void BtnSave_Clicked(object sender, EventArgs e)
        {
            // Step 2 reads DeviceName only in its constructor, so whatever the field holds at this
            // moment, even empty, is what it receives.
            AddImplantedDeviceStep2 p = new AddImplantedDeviceStep2(this);
            await Application.Current.MainPage.Navigation.PushPopupAsync(p);

        }
        private async Task SaveImplantedDevice()
        {

            await this.Navigation.PopPopupAsync();
        }
        private async void OpenDeviceSelection(object sender, EventArgs e)
        {
            // The picker gets this page so its tap handler can set DeviceName directly; this page
            // stays open underneath.
            CtrlDeviceNamePicker p2 = new CtrlDeviceNamePicker(this);
            await Application.Current.MainPage.Navigation.PushPopupAsync(p2);
        }

        private async void OnCancel(object sender, EventArgs e)
        {
            await this.Navigation.PopPopupAsync();
        }

        public AddImplantedDeviceStep1()
        {
            InitializeComponent();
        }
    }
}
