/*
 * Popup that lists fixed implanted-device names for the step 1 page. The constructor builds the
 * list in code and binds it to DeviceNameList. It also attaches a tap handler that writes the
 * tapped name into step 1's DeviceName field and closes the picker. The step 1 reference is kept
 * only inside that handler's closure, so the picker must be built with the page whose field should
 * receive the choice.
 */
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Prisalin.WellnessPortal.MyModels;

namespace LUMISOFT.MyWellnessPortal.My_Templates.My_Mis
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CtrlDeviceNamePicker: Rg.Plugins.Popup.Pages.PopupPage
    {


        public CtrlDeviceNamePicker(AddImplantedDeviceStep1 addImplantedDeviceStep1)
        {
            InitializeComponent();
            // The names are hard-coded and shown in insertion order; nothing is fetched, so adding
            // an option means adding a line here.
            ObservableCollection<ImplantedDeviceName> LDeviceNameList = new ObservableCollection<ImplantedDeviceName>();
            
            LDeviceNameList.Add(new ImplantedDeviceName { DeviceName = "Pacemaker"});
            LDeviceNameList.Add(new ImplantedDeviceName { DeviceName = "Biventricular" });
            LDeviceNameList.Add(new ImplantedDeviceName { DeviceName = "Implantable CardioverterDefibrillator" });
            LDeviceNameList.Add(new ImplantedDeviceName { DeviceName = "Implantable Cardiac Loop Recorder" });
            LDeviceNameList.Add(new ImplantedDeviceName { DeviceName = "Artificial Hips" });
            LDeviceNameList.Add(new ImplantedDeviceName { DeviceName = "Heart Pacemakers" });
            LDeviceNameList.Add(new ImplantedDeviceName { DeviceName = "Breast Implants" });
            LDeviceNameList.Add(new ImplantedDeviceName { DeviceName = "Spine Screws, Rods" });
            LDeviceNameList.Add(new ImplantedDeviceName { DeviceName = "IUDs(Intra - Uterine Devices" });
            LDeviceNameList.Add(new ImplantedDeviceName { DeviceName = "Artificial Knees" });
            LDeviceNameList.Add(new ImplantedDeviceName { DeviceName = "Artificial Knees" });
            LDeviceNameList.Add(new ImplantedDeviceName { DeviceName = "Coronary Stents" });
            LDeviceNameList.Add(new ImplantedDeviceName { DeviceName = "Ear Tubes" });
            LDeviceNameList.Add(new ImplantedDeviceName { DeviceName = "Artificial Eye lense" });
            DeviceNameList.ItemsSource = LDeviceNameList;

            // The "as" cast relies on each item being an ImplantedDeviceName, which holds because
            // the list above is assigned as ItemsSource. Tapping closes only the picker, leaving
            // step 1 visible with the new name already in place.
            DeviceNameList.ItemTapped += async (sender, e) =>
            {
                addImplantedDeviceStep1.DeviceName.Text = (e.Item as ImplantedDeviceName).DeviceName;
                await this.Navigation.PopPopupAsync();
            };

        }

    
    }
}
