using Prisalin.WellnessPortal.MyControls;
using System.Collections.Specialized;
using Syncfusion.XForms.Buttons;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LUMISOFT.MyWellnessPortal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyBloodPressureChart : TileContentView
    {
        public MyBloodPressureChart()
        {
            InitializeComponent();
        }


        void BloodPressure_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
        }

        void SegmentedControl_SelectionChanged(object sender, Syncfusion.XForms.Buttons.SelectionChangedEventArgs e)
        {
            
        }
    }
}
