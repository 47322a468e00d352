/*
 * Code-behind for a Xamarin.Forms ContentView whose layout is defined in XAML compiled at build
 * time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Prisalin.WellnessPortal.MyViews.My_Vitals.ReadingTemplate
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SingleValueTemplate : ContentView
	{
		public SingleValueTemplate ()
		{
			// Builds the XAML-defined content; without this call the view stays empty.
			InitializeComponent ();
		}
	}
}
