using Prisalin.WellnessPortal.Models.Providers;
using Prisalin.WellnessPortal.ViewModels.Providers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Prisalin.WellnessPortal.Templates.Providers {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProviderProfileTemplate : ContentView {
        public ProviderProfileTemplate() {
            InitializeComponent();
        }
    }
}
