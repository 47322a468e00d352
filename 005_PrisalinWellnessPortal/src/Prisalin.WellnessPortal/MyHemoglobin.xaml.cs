/*
 * A tile view whose bindings take their data from MyWellness.VmObservationStatic.
 */
using LUMISOFT.MyWellnessPortal;
using Prisalin.WellnessPortal.MyControls;

namespace Prisalin.WellnessPortal
{
    public partial class MyHemoglobin : TileContentView
    {
        public MyHemoglobin()
        {
            InitializeComponent();
            // Set after InitializeComponent, so the markup's elements exist before bindings
            // resolve.
            BindingContext = MyWellness.VmObservationStatic;
        }
    }
}
