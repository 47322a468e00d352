/*
 * Code-behind for a list cell whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Prisalin.WellnessPortal.Templates.MessagingTemplates.TextReply
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TextReplayOutGoing : ViewCell
	{
		public TextReplayOutGoing()
		{
			// Builds the cell's views from the XAML, so it must run before they are used.
			InitializeComponent();
		}
	}
}
