/*
 * Builds a transparent, zero-margin Syncfusion rotator with a pulse tile followed by a heart rate
 * chart, and makes it the view's content.
 */
using Syncfusion.SfRotator.XForms;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;


namespace LUMISOFT.MyWellnessPortal
{
    public class MyHeartRateContainer : ContentView
    {
     
        public MyHeartRateContainer()
        {
    
            // A transparent background and zero margin let the surrounding layout show through,
            // edge to edge.
            var rotator = new SfRotator { BackgroundColor=Color.Transparent,Margin=0}; 
            var items = new List<SfRotatorItem>();

            var pulseTile = new SfRotatorItem
            {
                ItemContent = new MyPulseTile()
            };
            items.Add(pulseTile);

            var pulseChart  = new SfRotatorItem
            {
                ItemContent = new MyHeartRateChart()
            };
            items.Add(pulseChart );
           
            rotator.ItemsSource = items;
            Content = rotator;
        }

    }
}
