/*
 * A compiled-XAML tile view whose bindings all read from one shared static observation view model.
 */
using Xamarin.Forms;
using LUMISOFT.MyWellnessPortal;
using Xamarin.Forms.Xaml;
using Prisalin.WellnessPortal.MyControls;

namespace Prisalin.WellnessPortal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyKidneyRisk :
        TileContentView
    {
        public MyKidneyRisk()
        {
            InitializeComponent();
            // Every binding in the XAML markup resolves against this shared view model rather than
            // a per-view instance.
            BindingContext = MyWellness.VmObservationStatic;
        }
    }
}
