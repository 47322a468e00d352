/*
 * Backs a reusable Xamarin.Forms view whose layout comes from its paired XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Prisalin.WellnessPortal.Templates.Providers {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProviderProfileTemplate : ContentView {
        public ProviderProfileTemplate() {
            // Builds the XAML-declared children; without this call the view stays empty.
            InitializeComponent();
        }
    }
}
