/*
 * A Xamarin.Forms content view whose layout is defined in XAML and compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Prisalin.WellnessPortal.Templates.Notification
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProviderPendingRequest : ContentView
    {
        public ProviderPendingRequest()
        {
            // Builds the XAML-declared children; without this call the view renders empty.
            InitializeComponent();
        }
    }
}
