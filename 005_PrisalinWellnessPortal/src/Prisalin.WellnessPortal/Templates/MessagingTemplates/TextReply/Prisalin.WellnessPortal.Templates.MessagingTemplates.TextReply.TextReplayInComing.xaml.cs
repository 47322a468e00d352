/*
 * Code-behind for a list cell whose layout is defined in precompiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Prisalin.WellnessPortal.Templates.MessagingTemplates.TextReply
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TextReplayInComing : ViewCell
	{
		public TextReplayInComing()
		{
			// Builds the cell's views from the XAML; without this call the cell stays empty.
			InitializeComponent();
		}
	}
}
