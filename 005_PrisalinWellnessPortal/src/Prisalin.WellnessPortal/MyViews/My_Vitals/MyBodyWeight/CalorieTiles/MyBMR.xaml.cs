/*
 * Builds the compiled-XAML tile and binds it to the body-weight view model exposed on MyWellness.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.SfGauge.XForms;
using LUMISOFT.MyWellnessPortal;
using Prisalin.WellnessPortal.MyControls;

namespace Prisalin.WellnessPortal.MyViews.My_Vitals.MyBodyWeight.CalorieTiles {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyBMR : TileContentView {
        public MyBMR() {
            InitializeComponent();

            // Any exception while reading the view model is swallowed, so construction still
            // completes and the tile stays unbound.
            try{
                BindingContext = MyWellness.VMBodyWeightStatic;
            } catch { }
        }
    }
}
