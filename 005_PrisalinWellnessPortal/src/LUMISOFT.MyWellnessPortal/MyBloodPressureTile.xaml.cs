/*
 * Tile that displays observation data by binding its loaded markup to MyWellness's view model.
 */
namespace LUMISOFT.MyWellnessPortal
{
    public partial class MyBloodPressureTile : Prisalin.WellnessPortal.MyControls.TileContentView
    {
        public MyBloodPressureTile()
        {
            InitializeComponent();
            BindingContext = MyWellness.VmObservationStatic;
        }
    }
}
