/*
 * Second step of the add-device flow. It copies the device name from the step 1 popup into its own
 * DeviceName field. On save it posts the selected patient's demographics ID with that name to
 * "PatientImplantedDevices", then closes every open popup.
 */
using Rg.Plugins.Popup.Extensions;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LUMISOFT.MyWellnessPortal.My_Templates.My_Mis
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddImplantedDeviceStep2: Rg.Plugins.Popup.Pages.PopupPage
    {

        private async void BtnSave_Clicked(object sender, EventArgs e)
        {

            await SaveImplantedDevice();

        }
        private async Task SaveImplantedDevice()
        {
            // The name sent is the current text of this page's field, not step 1's, so anything
            // shown here at save time is what is stored.
            var device = new { PatientDemographicsID = MyWellness.VMPatientStatic.SelectedPatient.PatientDemographicsID, DeviceName = DeviceName.Text };
            await MyWellness.VMPatientStatic.Post(5, device, Guid.NewGuid(), "PatientImplantedDevices");
            // Popping all popups, without animation, also dismisses step 1, returning the user to
            // the page beneath both.
            await this.Navigation.PopAllPopupAsync(false);
        }

        public AddImplantedDeviceStep1 _addImplantedDeviceStep1 { get; set; }


        private async void OnCancel(object sender, EventArgs e)
        {
            // Cancel removes only this popup, so step 1 reappears with its chosen name intact.
            await this.Navigation.PopPopupAsync();
        }

        public AddImplantedDeviceStep2(AddImplantedDeviceStep1 addImplantedDeviceStep1)
        {
            InitializeComponent();
            _addImplantedDeviceStep1 = addImplantedDeviceStep1;
            // Copied once at construction; later changes on step 1 do not reach this page.
            DeviceName.Text = addImplantedDeviceStep1.DeviceName.Text;
        }


 
    }
}
