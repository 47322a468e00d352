/*
 * Code-behind for a Xamarin.Forms view whose layout comes from its XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Prisalin.WellnessPortal.Templates.Notification
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProviderScheduledConsult : ContentView
    {
        public ProviderScheduledConsult()
        {
            // Builds the view's XAML-declared content; it must run before that content is used.
            InitializeComponent();
        }
    }
}
