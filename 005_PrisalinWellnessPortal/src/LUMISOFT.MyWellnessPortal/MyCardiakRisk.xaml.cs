/*
 * Sliding view built from compiled XAML, whose bindings read a static, shared observation view
 * model.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LUMISOFT.MyWellnessPortal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyCardiacRisk : Prisalin.WellnessPortal.MyControls.SlidingContentView
    {
        public MyCardiacRisk()
        {
            InitializeComponent();
            // Every instance binds to this same static object.
            BindingContext = MyWellness.VmObservationStatic;
        }
    }
}
