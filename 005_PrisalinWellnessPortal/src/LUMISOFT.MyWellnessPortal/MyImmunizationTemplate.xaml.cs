/*
 * Code-behind for a Xamarin.Forms view whose layout is declared in paired XAML.
 */
using Syncfusion.XForms.ComboBox.Internal;
using Xamarin.Forms;

namespace LUMISOFT.MyWellnessPortal
{
    public partial class MyImmunizationTemplate : ContentView
    {
        public MyImmunizationTemplate()
        {
            // Loads the XAML layout; named elements stay null until this runs.
            InitializeComponent();
        }
        
    }
}
