/*
 * Code-behind for a Xamarin.Forms content view whose layout is defined and compiled from its
 * paired XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Prisalin.WellnessPortal.Templates.MessagingTemplates.ChatRoom {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProviderChatBarProfile : ContentView {
        public ProviderChatBarProfile() {
            // Builds the XAML-defined children; named elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
