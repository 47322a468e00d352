/*
 * Search bar whose margin is zero on every side.
 */
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.MyControls
{
    public class CustomSearchBar : SearchBar
    {
        public CustomSearchBar()
        {
            Margin = new Thickness(0);
        }
    }
}
