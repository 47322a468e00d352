/*
 * Fills the document-type combo box from the static VMPatientHealthStatic.DocumentTypeList and
 * copies each new selection into VMPatientHealthStatic.SelectedDocumentType, so the chosen type is
 * held in shared static state. Tapping opens the date picker on every platform except UWP.
 */
using LUMISOFT.MyWellnessPortal;
namespace Prisalin.WellnessPortal.MyViews.My_Reports.Uploader
{
    using static LUMISOFT.MyWellnessPortal.MyWellness;
    using Syncfusion.XForms.Buttons;
    using Syncfusion.XForms.ComboBox;
    using Syncfusion.XForms.Picker;
    using System;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Step1 : ContentView
    {
        private void GestureRecognizer_Tapped(object sender, EventArgs e)
        {
            if (Device.RuntimePlatform != "UWP")
            {
                date_Picker.Focus();
            }
        }

        public Step1()
        {
            InitializeComponent();
            this.DocTypes.DataSource = VMPatientHealthStatic.DocumentTypeList;
            this.DocTypes.SelectionChanged += DocTypes_SelectionChanged;
        }

        private void DocTypes_SelectionChanged(object sender, Syncfusion.XForms.ComboBox.SelectionChangedEventArgs e)
        {
            try
            {
                // A value that isn't a DropDownItem stores null here, because "as" yields null
                // rather than throwing.
                VMPatientHealthStatic.SelectedDocumentType = e.Value as DropDownItem;
            }
            catch { }
        }
    }
}
