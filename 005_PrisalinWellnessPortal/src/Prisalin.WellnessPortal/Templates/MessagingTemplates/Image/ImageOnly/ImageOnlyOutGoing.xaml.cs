/*
 * A list cell whose content comes entirely from its compiled XAML, with no added code-behind
 * logic.
 */
using Syncfusion.XForms.Border;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Prisalin.WellnessPortal.Templates.MessagingTemplates.Image.ImageOnly
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImageOnlyOutGoing : ViewCell
    {
        public ImageOnlyOutGoing()
        {
            // Builds the XAML-declared controls; skipping it leaves the cell empty.
            InitializeComponent();
        }
    }
}
