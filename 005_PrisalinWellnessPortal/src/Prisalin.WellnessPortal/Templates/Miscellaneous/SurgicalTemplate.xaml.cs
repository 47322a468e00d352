/*
 * Code-behind for a XAML content view, compiled at build time, that adds no behaviour beyond
 * loading its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Prisalin.WellnessPortal.Templates.Miscellaneous
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SurgicalTemplate : ContentView
    {
        public SurgicalTemplate()
        {
            // Builds the child elements from the paired XAML; without this call the view stays
            // empty.
            InitializeComponent();
        }
    }
}
