/*
 * Builds a Syncfusion rotator with a temperature tile followed by a temperature chart, and sets it
 * as the view's content.
 */
using System;
using System.Collections.Generic;
using Syncfusion.SfRotator.XForms;
using Xamarin.Forms;

namespace LUMISOFT.MyWellnessPortal
{
    public class MyTemperatureContainer:ContentView
    {
        /// <summary>
        /// Marking the constructor obsolete flags code that creates this view as using an obsolete
        /// member.
        /// </summary>
        [Obsolete]
        public MyTemperatureContainer()
        {
            
            var rotator = new SfRotator();
            var items = new List<SfRotatorItem>();
            
            var temperatureTile = new SfRotatorItem
            {
                ItemContent = new MyTemperatureTile()
            };
            items.Add(temperatureTile);

            var temperatureChart = new SfRotatorItem
            {
                ItemContent = new MyTemperatureChart()
            };
            items.Add(temperatureChart);

            // Items go through ItemsSource, and no selected index is tracked.
            rotator.ItemsSource = items;
            Content = rotator;
        }

}
}
