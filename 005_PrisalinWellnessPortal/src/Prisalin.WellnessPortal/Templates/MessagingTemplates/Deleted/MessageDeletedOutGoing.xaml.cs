/*
 * A list cell whose layout comes entirely from its XAML, which is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Prisalin.WellnessPortal.Templates.MessagingTemplates.Deleted
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MessageDeletedOutGoing : ViewCell
    {
        public MessageDeletedOutGoing()
        {
            // Builds the cell's view from the XAML; without this call the cell has no content.
            InitializeComponent();
        }
    }
}
