/*
 * Sliding content view whose XAML bindings read from the object in MyWellness.VmObservationStatic.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LUMISOFT.MyWellnessPortal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyDiabeticRisk : Prisalin.WellnessPortal.MyControls.SlidingContentView
    {
        public MyDiabeticRisk()
        {
            InitializeComponent();
            // Set after InitializeComponent, so the XAML bindings resolve against this object.
            BindingContext = MyWellness.VmObservationStatic;
        }
    }
}
