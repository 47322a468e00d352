/*
 * Gives each Syncfusion list item a fade-in when it appears: opacity drops to 0, then animates to
 * 1 over 400 ms.
 */
using System.ComponentModel;
using Syncfusion.ListView.XForms;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.Extensions
{
    public class ListViewItemExt : ListViewItem
    {
        private SfListView listView;

        public ListViewItemExt(SfListView listView)
        {
            this.listView = listView;

            this.PropertyChanged += ListViewItemExt_PropertyChanged;
        }

        private void ListViewItemExt_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // When the item is hidden mid-fade, the animation registered under the name "FadeTo"
            // is aborted so it does not keep running on a hidden item.
            if (e.PropertyName == "Visibility" && Visibility == false)
            {
                this.AbortAnimation("FadeTo");
            }
        }

        protected override void OnItemAppearing()
        {
            Opacity = 0;
            this.FadeTo(1, 400, easing: Easing.SinInOut);
            base.OnItemAppearing();
        }
    }
}
