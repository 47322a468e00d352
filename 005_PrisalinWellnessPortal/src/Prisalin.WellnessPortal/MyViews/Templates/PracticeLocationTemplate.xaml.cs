/*
 * Code-behind for a Xamarin.Forms content view whose compiled XAML supplies its whole layout,
 * loaded once at construction.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Prisalin.WellnessPortal.MyViews.Templates
{
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class PracticeLocationTemplate : ContentView
	{

        public PracticeLocationTemplate ()
		{
			InitializeComponent ();

		}



    }


}
