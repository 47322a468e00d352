/*
 * Code-behind for a XAML view whose constructor only loads the compiled markup.
 */
using Xamarin.Forms.Xaml;

namespace Prisalin.WellnessPortal.MyViews.My_Provider
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CtrlProviderLogin
	{
		public CtrlProviderLogin ()
		{
			InitializeComponent ();
		}
	}
}
