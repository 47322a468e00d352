namespace Prisalin.WellnessPortal.Templates.MessagingTemplates.Text {
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    
    
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class TextDataOutGoing : global::Xamarin.Forms.ViewCell {
        
        public TextDataOutGoing() {
            this.InitializeComponent();
        }
    }
}
