/*
 * Plain ContentView subclass that adds nothing of its own.
 */
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.MyControls
{
    public class SlidingContentView : ContentView
    {
        public SlidingContentView()
        {

        }
    }
}
