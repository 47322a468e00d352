/*
 * Builds a Syncfusion rotator that shows a respiratory rate tile first and its chart second, and
 * sets it as the view's content.
 */
using System.Collections.Generic;
using Syncfusion.SfRotator.XForms;
using Xamarin.Forms;

namespace LUMISOFT.MyWellnessPortal
{
    public class MyRespiratoryRateContainer:ContentView
    {
       public MyRespiratoryRateContainer()
        {
            var rotator = new SfRotator();
            var items = new List<SfRotatorItem>();

            var respTile = new SfRotatorItem
            {
                ItemContent = new MyRepiratoryRateTile()
            };
            items.Add(respTile);

            var respChart = new SfRotatorItem
            {
                ItemContent = new MyRespRateChart()
            };
            items.Add(respChart);

            // No selection handler is attached, so the current slide is not recorded.
            rotator.ItemsSource = items;
            Content = rotator;
        }
    }
}
