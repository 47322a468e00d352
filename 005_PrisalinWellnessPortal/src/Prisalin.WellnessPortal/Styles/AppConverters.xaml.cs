/*
 * Backs a XAML resource dictionary whose constructor loads the resources declared in its compiled
 * markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Prisalin.WellnessPortal.Styles
{
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class AppConverters : ResourceDictionary
	{
		public AppConverters ()
		{
			InitializeComponent ();
		}
	}
}
