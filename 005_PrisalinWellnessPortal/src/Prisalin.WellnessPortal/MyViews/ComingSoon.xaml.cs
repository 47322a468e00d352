/*
 * Code-behind for a XAML content view that only loads its compiled markup when it is constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Prisalin.WellnessPortal.MyViews
{
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class ComingSoon : ContentView
	{
		public ComingSoon ()
		{
			InitializeComponent ();
		}
	}
}
