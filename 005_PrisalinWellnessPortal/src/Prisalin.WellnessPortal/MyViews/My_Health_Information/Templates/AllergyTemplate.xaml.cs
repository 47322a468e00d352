/*
 * Code-behind for a XAML-compiled content view whose only work is building its declared layout
 * when constructed.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Prisalin.WellnessPortal.MyViews.My_Health_Information.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AllergyTemplate : ContentView
    {
        public AllergyTemplate()
        {
            // Without this call, none of the controls declared in the paired XAML are created.
            InitializeComponent();
        }
    }
}
