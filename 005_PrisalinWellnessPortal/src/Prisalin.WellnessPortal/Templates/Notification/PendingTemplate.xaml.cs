/*
 * Defines a Xamarin.Forms content view whose contents come from its compiled XAML markup.
 */
namespace Prisalin.WellnessPortal.Templates.Notification {
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    
    
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class PendingTemplate : global::Xamarin.Forms.ContentView {
        
        public PendingTemplate() {
            // Builds the children declared in XAML; skipping it leaves the view empty.
            this.InitializeComponent();
        }
    }
}
