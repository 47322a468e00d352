/*
 * A content view whose layout comes from its paired, compile-time-checked XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Prisalin.WellnessPortal.MyControls.Visual
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchEntry : ContentView
    {
        public SearchEntry()
        {
            // Builds the XAML-declared content; skipping it leaves the view empty.
            InitializeComponent();
        }
    }
}
