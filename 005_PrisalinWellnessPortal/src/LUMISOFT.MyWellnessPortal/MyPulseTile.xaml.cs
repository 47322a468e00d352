/*
 * Code-behind for a tile view that loads its compiled XAML, then takes its binding context from
 * MyWellness.VmObservationStatic.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace LUMISOFT.MyWellnessPortal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyPulseTile : Prisalin.WellnessPortal.MyControls.TileContentView
    {
        public MyPulseTile()
        {
            InitializeComponent();

            BindingContext = MyWellness.VmObservationStatic;

        }
    }
}
