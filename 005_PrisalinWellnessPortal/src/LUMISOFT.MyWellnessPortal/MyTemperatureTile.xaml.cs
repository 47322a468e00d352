/*
 * Builds a temperature tile whose XAML bindings read the MyWellness observation view model.
 */
namespace LUMISOFT.MyWellnessPortal {
    
    public partial class MyTemperatureTile : Prisalin.WellnessPortal.MyControls.TileContentView {
        
        public MyTemperatureTile() {
            this.InitializeComponent();
            // Child elements created by InitializeComponent inherit this binding context.
            BindingContext = MyWellness.VmObservationStatic;
        }
    }
}
