/*
 * Code-behind for a compiled XAML content view. Its constructor only loads the view's XAML layout.
 */
using FM;

using Prisalin.WellnessPortal.MyViewModels;
using Prisalin.WellnessPortal.MyViews;
using Prisalin.WellnessPortal.Styles;

using Syncfusion.SfPopupLayout.XForms;


using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZenbeNix.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OnlineDoctors : ContentView
    {
        public OnlineDoctors()
        {
            InitializeComponent();
        }
    }
}
