using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LUMISOFT.MyWellnessPortal
{
    /// <summary>
    /// The patient's scheduled appointments as a list (the "List" of My Appointments).
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MySchedule : ContentPage
    {
        /// <summary>
        /// Every instance binds to the same static appointment view model.
        /// </summary>
        public MySchedule()
        {
            InitializeComponent();
            BindingContext = MyWellness.VMScheduleAppointmentStatic;
        }
    }
}
