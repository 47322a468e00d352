using Prisalin.WellnessPortal.MyControls;
using LUMISOFT.MyWellnessPortal;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Prisalin.WellnessPortal
{
    /// <summary>
    /// Tile view showing the current foot exam.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyFootExam : TileContentView
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="MyFootExam" /> class.
        /// </summary>
        public MyFootExam()
        {
            InitializeComponent();

            // Binds to the view model exposed statically on MyWellness; this tile neither creates
            // nor owns it.
            BindingContext = MyWellness.VmObservationStatic;
        }
        #endregion
    }
}
