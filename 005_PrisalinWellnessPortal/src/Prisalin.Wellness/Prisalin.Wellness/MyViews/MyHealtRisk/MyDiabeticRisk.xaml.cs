using LUMISOFT.MyWellnessPortal.AppModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using LUMISOFT.MyWellnessPortal.Models;

namespace LUMISOFT.MyWellnessPortal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyDiabeticRisk : Prisalin.WellnessPortal.MyControls.SlidingContentView
    {
        public MyDiabeticRisk()
        {
            InitializeComponent();
            BindingContext = MyWellness.VmObservationStatic;
        }
    }
}
