/*
 * Code-behind for a compiled XAML ContentView that only loads its markup in the constructor.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Prisalin.WellnessPortal.MyViews.My_Reports.Uploader
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Step4 : ContentView
    {
        public Step4()
        {
            InitializeComponent();
        }
    }
}
