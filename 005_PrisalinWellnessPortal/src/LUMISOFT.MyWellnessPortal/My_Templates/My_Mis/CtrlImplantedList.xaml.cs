/*
 * Shows the implanted devices page for the shared selected patient, adding a plus toolbar item
 * whose command opens the first add-device step as a popup on the main page's navigation.
 */
using System;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LUMISOFT.MyWellnessPortal.My_Templates.My_Mis
{
    public partial class CtrlImplantedList : ContentPage
    {
        public CtrlImplantedList()
        {
            InitializeComponent();
            Title = "My Implanted Devices";
            BindingContext = MyWellness.VMPatientStatic.SelectedPatient;

            var btnAddNodification = new ToolbarItem
            {
                Icon = "plus",
                Command = new Command(async () =>
                {
                    var addImplantedDevice = new AddImplantedDeviceStep1();
                    // PushPopupAsync from Rg.Plugins.Popup shows the step as an overlay rather
                    // than a pushed page.
                    await Application.Current.MainPage.Navigation.PushPopupAsync(addImplantedDevice);
                })
            };
            ToolbarItems.Add(btnAddNodification);
        }
    }
}
