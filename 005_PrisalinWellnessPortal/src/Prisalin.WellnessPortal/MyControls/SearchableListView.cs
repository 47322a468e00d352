using Syncfusion.ListView.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Prisalin.WellnessPortal.MyControls
{
    [Preserve(AllMembers = true)]
    public class SearchableListView : SfListView
    {

        /// <summary>
        /// The search text property
        /// </summary>
        public static readonly BindableProperty SearchTextProperty = BindableProperty.Create("SearchText", typeof(string), typeof(SearchableListView), null, BindingMode.Default, propertyChanged: OnSearchTextChanged);

        /// <summary>
        /// The search text
        /// </summary>
        private string searchText;

        /// <summary>
        /// Initializes a new instance of the <see cref="SearchableListView" /> class.
        /// </summary>
        public SearchableListView()
        {      
            // Removing before adding keeps exactly one subscription to this handler.
            this.SelectionChanged -= CustomListView_SelectionChanged;
            this.SelectionChanged += CustomListView_SelectionChanged;
        }
        public string SearchText
        {
            get
            {
                return (string)this.GetValue(SearchTextProperty);
            }
            set
            {
                this.SetValue(SearchTextProperty, value);
            }
        }

        /// <summary>
        /// Called when [search text changed] when value changed.
        /// </summary>
        /// <param name="bindable">The bindable.</param>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        private static void OnSearchTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var instance = bindable as SearchableListView;
            // A null value or missing DataSource leaves searchText unchanged and skips the filter
            // refresh.
            if (newValue != null && instance.DataSource != null)
            {
                instance.searchText = newValue as string;
                instance.DataSource.RefreshFilter();
            }
            // The view is refreshed on every change, even when filtering was skipped.
            instance.RefreshView();
        }

        private async void CustomListView_SelectionChanged(object sender, ItemSelectionChangedEventArgs e)
        {
            
        }

    }
}
