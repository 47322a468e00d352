/*
 * Declares a contract for computing clipped bounds from a width and height.
 */
using Xamarin.Forms;

namespace LUMISOFT.MyWellnessPortal.MyControls
{
    public interface IPaddedFrame
    {
        Rectangle GetClippedBounds(double width, double height);
    }
}
