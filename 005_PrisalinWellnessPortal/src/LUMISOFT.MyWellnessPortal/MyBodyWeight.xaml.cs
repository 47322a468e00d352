/*
 * Tile content view that loads its XAML layout, then takes its data bindings from
 * MyWellness.VMBodyWeightStatic.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace LUMISOFT.MyWellnessPortal
{
    public partial class MyBodyWeight : global::Prisalin.WellnessPortal.MyControls.TileContentView
    {
        public MyBodyWeight()
        {
            this.InitializeComponent();
            // Assigned after InitializeComponent, so this context replaces any binding context the
            // XAML set.
            this.BindingContext = MyWellness.VMBodyWeightStatic;
        }
    }
}
