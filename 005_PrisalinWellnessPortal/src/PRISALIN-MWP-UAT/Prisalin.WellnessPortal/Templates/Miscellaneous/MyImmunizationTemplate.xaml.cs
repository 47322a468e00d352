using AppModels;
using LUMISOFT.Services;
using LUMISOFT.Utilities;
using LUMISOFT.ViewModels;
using LUMISOFT.Views;
using Syncfusion.XForms.ComboBox.Internal;
using Xamarin.Forms;

namespace LUMISOFT.MyWellnessPortal
{
    public partial class MyImmunizationTemplate : ContentView
    {
        public MyImmunizationTemplate()
        {
            InitializeComponent();
        }
        
    }
}
