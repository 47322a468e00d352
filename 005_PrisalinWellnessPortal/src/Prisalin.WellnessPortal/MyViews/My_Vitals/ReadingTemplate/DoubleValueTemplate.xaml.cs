/*
 * A content view whose code-behind only builds its compiled XAML layout when constructed.
 */
namespace Prisalin.WellnessPortal.MyViews.My_Vitals.ReadingTemplate
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using Xamarin.Essentials;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DoubleValueTemplate : ContentView
    {



        public DoubleValueTemplate()
        {
            // Builds the child elements declared in the XAML file.
            InitializeComponent();

        }

    }
}
