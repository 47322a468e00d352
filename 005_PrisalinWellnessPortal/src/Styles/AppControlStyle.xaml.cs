using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Prisalin.WellnessPortal.Styles 
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class AppControlStyle : ResourceDictionary
	{
		public AppControlStyle()
		{
			InitializeComponent();
		}
	}
}
