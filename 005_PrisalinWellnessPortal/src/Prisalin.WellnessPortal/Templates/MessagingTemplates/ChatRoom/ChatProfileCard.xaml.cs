/*
 * Code-behind that only loads this view's compiled XAML markup.
 */
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.Templates.MessagingTemplates.ChatRoom
{
	[Xamarin.Forms.Xaml.XamlCompilation(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
	public partial class ChatProfileCard : ContentView
	{
		public ChatProfileCard()
		{
			// Named XAML elements stay null until this call builds them.
			InitializeComponent();
		}
	}
}
