/*
 * Makes an SfListView build ListViewItemExt containers for record rows, while every other item
 * type is created by the base generator as usual.
 */
using Syncfusion.ListView.XForms;
namespace Prisalin.WellnessPortal.Extensions
{
    public class ItemGeneratorExt : ItemGenerator
    {
        /// <summary>
        /// Kept so that each new record item can be given the owning list view.
        /// </summary>
        public SfListView listView;
        public ItemGeneratorExt(SfListView listView) : base(listView)
        {
            this.listView = listView;
        }
        protected override ListViewItem OnCreateListViewItem(int itemIndex, ItemType type, object data = null)
        {
            if (type == ItemType.Record)
            {
                return new ListViewItemExt(listView);
            }
            else
            {
                return base.OnCreateListViewItem(itemIndex, type, data);
            }
        }
    }
}
