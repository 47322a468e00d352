using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.MyModels
{
    /// <Detail>
    /// A tile of the patient's dashboard; Items holds the tiles of a group
    /// </Detail>
    public class DashBoard
    {
        public int ItemID { get; set; }
        public string ItemName { get; set; }
        public ObservableCollection<DashBoard> Items { get; set; }
        public Color BackgroundColor { get; set; }
        public string ImageSource { get; set; }
    }
}
