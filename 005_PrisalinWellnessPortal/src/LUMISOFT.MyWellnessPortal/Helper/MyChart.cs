/*
 * Two chart subclasses: one sets the legend and both axis label styles to white text when it is
 * built, and the other adds nothing to the base chart.
 */
using Syncfusion.SfChart.XForms;
using Xamarin.Forms;

namespace LUMISOFT.MyWellnessPortal.Helper
{  
    public class MyChart : SfChart
    {
        public MyChart() : base() {
            this.Legend.LabelStyle = new ChartLegendLabelStyle() { TextColor = Color.White };
            this.SecondaryAxis.LabelStyle = new ChartAxisLabelStyle() { TextColor = Color.White };
            this.PrimaryAxis.LabelStyle = new ChartAxisLabelStyle() { TextColor = Color.White };
        }
    }
    
    public class CustomChart : SfChart
    {

        public CustomChart() : base()
        {

        }
    }
}
