/*
 * SfListView that shows nine rows per allocated height and installs SelectionControllerExt after
 * each layout pass.
 */
using Prisalin.WellnessPortal.Extensions;
using Syncfusion.ListView.XForms;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.MyControls
{
    public class ExtendedListView  : SfListView
    {
        protected override void OnSizeAllocated(double width, double height)
        {
            // For example, a height of 900 gives rows of 100.
            ItemSize = height / 9;
            base.OnSizeAllocated(width, height);
            SelectionController = new Prisalin.WellnessPortal.Extensions.SelectionControllerExt(this);
        }
    }
}
