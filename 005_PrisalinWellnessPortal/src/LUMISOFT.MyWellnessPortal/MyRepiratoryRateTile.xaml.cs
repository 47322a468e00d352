/*
 * Builds the tile from its compiled XAML and binds it to the static observation view model that
 * MyWellness exposes.
 */
using Prisalin.WellnessPortal.MyControls;
using Syncfusion.XForms.Border;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LUMISOFT.MyWellnessPortal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyRepiratoryRateTile : TileContentView
    {
        public MyRepiratoryRateTile()
        {
            InitializeComponent();
            // The reference is read once at construction, so a later change to the static value
            // won't reach this tile.
            BindingContext = MyWellness.VmObservationStatic;
        }
    }
}
