using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;
using Syncfusion.XForms.Buttons;
using Prisalin.WellnessPortal.Converters;
using LUMISOFT.MyWellnessPortal.MyControls;
using Syncfusion.XForms.Cards;

using Syncfusion.XForms.Border;
using Syncfusion.XForms.Graphics;
using FFImageLoading.Forms;
using Syncfusion.XForms.EffectsView;
using Prisalin.WellnessPortal.Fonts;
using Syncfusion.XForms.DataForm;
using Prisalin.WellnessPortal.MyControls;
using Syncfusion.XForms.TextInputLayout;

namespace Prisalin.WellnessPortal.Styles
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class AppControlStyle : ResourceDictionary
    {
    }
}
