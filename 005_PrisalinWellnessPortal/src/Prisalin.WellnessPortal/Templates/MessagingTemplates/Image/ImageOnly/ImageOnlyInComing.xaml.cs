/*
 * A ViewCell whose whole layout comes from its paired XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Prisalin.WellnessPortal.Templates.MessagingTemplates.Image.ImageOnly
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImageOnlyInComing: ViewCell
    {
        public ImageOnlyInComing ()
        {
            // Builds the XAML layout; named child elements stay null until this call runs.
            InitializeComponent ();
        }
    }
}
