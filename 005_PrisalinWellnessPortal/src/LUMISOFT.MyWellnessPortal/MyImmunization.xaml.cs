/*
 * Shows immunizations in a carousel, drawing each item with the immunization template and binding
 * the view to the shared static patient health view model.
 */
using Syncfusion.SfRotator.XForms;
using Syncfusion.XForms.TabView;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LUMISOFT.MyWellnessPortal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyImmunization : ContentView
    {

        public MyImmunization()
        {
            InitializeComponent();
            carousel.ItemTemplate = new DataTemplate(typeof(MyImmunizationTemplate));
            BindingContext = MyWellness.VMPatientHealthStatic;
        }
    }
}
