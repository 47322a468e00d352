/*
 * Builds a Syncfusion rotator of nine slides and sets it as the view's content: body weight, BMI
 * and BMR, an activity tile and chart, then four CalorieNeed slides running from Sedentary to
 * Extra Active. The rotator's SelectedIndexChanged event writes the current slide position into
 * Index, so other code can read which slide is showing.
 */
using System;
using System.Collections.Generic;
using Prisalin.WellnessPortal.MyViews.My_Vitals.MyBodyWeight.Calories;
using Prisalin.WellnessPortal.MyViews.My_Vitals.MyBodyWeight.CalorieTiles;
using Syncfusion.SfRotator.XForms;
using Xamarin.Forms;

namespace LUMISOFT.MyWellnessPortal
{
    public class MyBodyWeightContainer : ContentView
    {
        /// <summary>
        /// Holds 0 until the first SelectedIndexChanged, then the latest slide position; for
        /// example, it holds 5 after swiping to the Sedentary CalorieNeed slide.
        /// </summary>
        public double Index { get; set; }
        public MyBodyWeightContainer()
        {

            var rotator = new SfRotator();

            var items = new List<SfRotatorItem>();

            var bodyTile = new SfRotatorItem
            {
                ItemContent = new MyBodyWeight()
            };
            items.Add(bodyTile);

            var bmiTile = new SfRotatorItem
            {
                ItemContent = new MyBMI()
            };
            items.Add(bmiTile);

            var bmrTile = new SfRotatorItem
            {
                ItemContent = new MyBMR()
            };
            items.Add(bmrTile);

            var activityTile = new SfRotatorItem
            {
                ItemContent = new MyActivityTile()
            };
            items.Add(activityTile);

            var activityChart = new SfRotatorItem
            {
                ItemContent = new MyActivityChart()
            };
            items.Add(activityChart);

            // Each CalorieNeed gets three strings: a key, an activity label and a description.
            // Slides 5 to 8 use this pattern.
            var nsMu = new SfRotatorItem
            {
                ItemContent = new CalorieNeed("LNEValue","Sedentary",
                    "Little no Exercise")
            };
            items.Add(nsMu);

            var bass = new SfRotatorItem
            {
                ItemContent = new CalorieNeed("MAValue","Moderately Active",
                    "Exercise 3-5 times/week")
            };
            items.Add(bass);

            var chiStyle = new SfRotatorItem
            {
                ItemContent = new CalorieNeed("VAValue","Very Active",
                    "Hard Exercise 6-7 days/week")
            };
            items.Add(chiStyle);

            var saxophone = new SfRotatorItem
            {
                ItemContent = new CalorieNeed("HFTValue","Extra Active",
                    "Very hard exercise or training")
            };
            items.Add(saxophone);

            rotator.ItemsSource = items;
            // The handler is attached only here, so Index tracks swipes on this rotator alone.
            rotator.SelectedIndexChanged += Rotator_SelectedIndexChanged;

            Content = rotator;
        }
        /// <summary>
        /// Copies only the new position; the sender is not used.
        /// </summary>
        private void Rotator_SelectedIndexChanged(object sender, SelectedIndexChangedEventArgs e)
        {
            Index = e.Index;         
        }
    }
}
