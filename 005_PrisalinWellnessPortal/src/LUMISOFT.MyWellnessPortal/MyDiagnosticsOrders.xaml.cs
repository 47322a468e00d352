/*
 * Code-behind whose constructor only loads the XAML-defined layout through InitializeComponent,
 * with no other logic.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LUMISOFT.MyWellnessPortal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyDiagnosticsOrders : ContentView
    {
        public MyDiagnosticsOrders()
        {
            InitializeComponent();
        }
    }
}
