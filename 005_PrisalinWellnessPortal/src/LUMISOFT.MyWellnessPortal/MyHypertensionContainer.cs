/*
 * Builds a Syncfusion rotator with a blood pressure tile and chart, the same two slides as
 * MyBloodPressureContainer. It is fed through DataSource and records the selected slide in Index.
 */
using System.Collections.Generic;
using Syncfusion.SfRotator.XForms;
using Xamarin.Forms;

namespace LUMISOFT.MyWellnessPortal
{
    public class MyHypertensionContainer : ContentView
    {
        /// <summary>
        /// 0 for the tile and 1 for the chart, updated on each SelectedIndexChanged.
        /// </summary>
        public double Index { get; set; }

        public MyHypertensionContainer()
        {
            

            var rotator = new SfRotator();
            var items = new List<SfRotatorItem>();
            var bloodPressureTile = new SfRotatorItem
            {
                ItemContent = new MyBloodPressureTile()
            };
            items.Add(bloodPressureTile);
            
            var bloodPressureChart = new SfRotatorItem
            {
                ItemContent = new MyBloodPressureChart()
            };
            items.Add(bloodPressureChart);

            // The list order fixes the slide order.
            rotator.DataSource = items;
            rotator.SelectedIndexChanged += Rotator_SelectedIndexChanged;


            Content = rotator;
        }

        private void Rotator_SelectedIndexChanged(object sender, SelectedIndexChangedEventArgs e)
        {
            Index = e.Index;
        }
    }
}
