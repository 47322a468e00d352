/*
 * Builds a Syncfusion rotator of six diabetes-related slides and sets it as the view's content: a
 * blood glucose tile and chart, hemoglobin, eye test, foot exam and kidney risk. Items are
 * supplied through DataSource, and SelectedIndexChanged keeps Index equal to the slide on screen.
 */
using System.Collections.Generic;
using Prisalin.WellnessPortal;
using Syncfusion.SfRotator.XForms;
using Xamarin.Forms;

namespace LUMISOFT.MyWellnessPortal
{
    public class MyDiabetesContainer : ContentView
    {
        /// <summary>
        /// Starts at 0, the glucose tile. For example, swiping to the foot exam slide sets it to 4.
        /// </summary>
        public double Index { get; set; }

        public MyDiabetesContainer()
        {
          
            var rotator = new SfRotator();
          
            var items = new List<SfRotatorItem>();

            var bloodGlucoseTile = new SfRotatorItem
            {
                ItemContent = new MyBloodGlucose()
            };
            items.Add(bloodGlucoseTile);

            var bloodGlucoseChart = new SfRotatorItem
            {
                ItemContent = new MyBloodGlucoseChart()
            };
            items.Add(bloodGlucoseChart);

            var hemoglobin = new SfRotatorItem
            {
                ItemContent = new MyHemoglobin()
            };
            items.Add(hemoglobin);

            var eye = new SfRotatorItem
            {
                ItemContent = new MyEyeTest()
            };
            items.Add(eye);


            var footExam = new SfRotatorItem
            {
                ItemContent = new MyFootExam()
            };
            items.Add(footExam);

            var kidney = new SfRotatorItem
            {
                ItemContent = new MyKidneyRisk()
            };
            items.Add(kidney);
            
          
            rotator.DataSource = items;
            // Attached after the items are assigned, so Index follows user swipes starting from
            // the first slide.
            rotator.SelectedIndexChanged += Rotator_SelectedIndexChanged;
            
            Content = rotator;
        }
        private void Rotator_SelectedIndexChanged(object sender, SelectedIndexChangedEventArgs e)
        {
            Index = e.Index;
        }
    }
}
