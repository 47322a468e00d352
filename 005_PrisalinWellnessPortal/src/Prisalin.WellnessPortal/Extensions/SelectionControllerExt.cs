/*
 * Adds a selection flash: after the base animation, the item drops to half opacity and fades back
 * to full over 500 ms.
 */
using Syncfusion.ListView.XForms;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.Extensions
{
    public class SelectionControllerExt: SelectionController
    {
        public SelectionControllerExt(SfListView listView) : base(listView)
        {
        }


        protected override async void AnimateSelectedItem(ListViewItem selectedListViewItem)
        {
            base.AnimateSelectedItem(selectedListViewItem);
            selectedListViewItem.Opacity = 0.5;
            // FadeTo is not awaited, so the method returns at once.
            selectedListViewItem.FadeTo(1, 500, easing: Easing.SinInOut);
        }
    }
}
