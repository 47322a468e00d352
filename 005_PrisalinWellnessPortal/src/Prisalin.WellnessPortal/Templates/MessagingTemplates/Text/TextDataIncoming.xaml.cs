/*
 * Code-behind for a ViewCell whose visual layout comes from its paired XAML, compiled at build
 * time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Prisalin.WellnessPortal.Templates.MessagingTemplates.Text
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TextDataIncoming : ViewCell
    {
        public TextDataIncoming()
        {
            // Loads the XAML-defined views into this cell; without this call, none of them are
            // created.
            InitializeComponent();
        }
    }
}
