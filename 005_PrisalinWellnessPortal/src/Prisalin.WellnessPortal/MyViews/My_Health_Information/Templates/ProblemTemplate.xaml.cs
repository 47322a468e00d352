/*
 * Code-behind for a Xamarin.Forms content view whose layout comes from its build-time-compiled
 * XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Prisalin.WellnessPortal.MyViews.My_Health_Information.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProblemTemplate : ContentView
    {
        public ProblemTemplate()
        {
            // Builds the elements declared in the paired XAML markup.
            InitializeComponent();
        }
    }
}
