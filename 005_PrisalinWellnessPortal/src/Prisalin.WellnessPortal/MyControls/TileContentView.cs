/*
 * ContentView that adds 15 units of bottom padding.
 */
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.MyControls
{
    public class TileContentView: ContentView
    {
        public TileContentView()
        {
            Padding = new Thickness(0, 0, 0, 15);
        }
    }
}
