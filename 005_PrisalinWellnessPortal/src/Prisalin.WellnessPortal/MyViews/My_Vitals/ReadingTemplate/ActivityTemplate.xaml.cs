/*
 * Code-behind for a Xamarin.Forms view whose layout is built from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Prisalin.WellnessPortal.MyViews.My_Vitals.ReadingTemplate
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ActivityTemplate : ContentView
	{
		public ActivityTemplate()
		{
			// Builds the XAML-defined elements and assigns named children.
			InitializeComponent();
		}
	}
}
