/*
 * Builds a swipeable Syncfusion rotator with a blood pressure tile followed by its chart, and
 * makes that rotator the view's whole content.
 */
using System.Collections.Generic;
using Syncfusion.SfRotator.XForms;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LUMISOFT.MyWellnessPortal
{
    public class MyBloodPressureContainer : ContentView
    {
        public MyBloodPressureContainer()
        {
            var rotator = new SfRotator();           
            var items = new List<SfRotatorItem>();
            
            var bloodpressureTile = new SfRotatorItem
            {
                ItemContent = new MyBloodPressureTile()
            };
            items.Add(bloodpressureTile);

            var bloodpressureChart = new SfRotatorItem
            {
                ItemContent = new MyBloodPressureChart()
            };
            items.Add(bloodpressureChart);

            // Items appear in list order, so the tile at index 0 shows first and the chart second.
            rotator.ItemsSource = items;
            Content = rotator;
        }
    }   
}
