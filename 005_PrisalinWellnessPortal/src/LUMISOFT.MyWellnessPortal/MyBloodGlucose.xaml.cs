/*
 * Tile view whose bindings resolve against MyWellness.VmObservationStatic, assigned after loading
 * its markup, rather than the parent's context.
 */
namespace LUMISOFT.MyWellnessPortal
{
    using Prisalin.WellnessPortal.MyControls;

    public partial class MyBloodGlucose : Prisalin.WellnessPortal.MyControls.TileContentView
    {
        public MyBloodGlucose()
        {
            InitializeComponent();
            // Override CVM of parent view.
            BindingContext = MyWellness.VmObservationStatic;
        }
    }
}
