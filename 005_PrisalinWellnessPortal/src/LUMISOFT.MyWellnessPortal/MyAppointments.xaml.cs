/*
 * Lists scheduled appointments from a shared static view model. The page binds to that model when
 * it is built and reloads the model each time the page appears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LUMISOFT.MyWellnessPortal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyAppointments : ContentPage
    {
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            await MyWellness.VMScheduleAppointmentStatic.OnLoadScheduleAppointments();
            // This check runs only after the awaited load finishes. An empty list replaces the
            // ShimmerLoader content with an empty-state template.
            if (!MyWellness.VMScheduleAppointmentStatic.ScheduleAppointmentList.Any())
                ShimmerLoader.Content = new EmptyTemplate { Title = "My Scheduled Appointments" };
        }

        public MyAppointments()
        {
            InitializeComponent();
            BindingContext = MyWellness.VMScheduleAppointmentStatic;
            ToolbarItems.Add(new ToolbarItem
            {
                Order = ToolbarItemOrder.Primary,
                IconImageSource = "List",
                Command = new Command(async () =>
                {
                    // Opens MySchedule on top of this page. Returning from it fires OnAppearing
                    // again, which reloads the list.
                    await Navigation.PushAsync(new MySchedule());
                })
            });
        }
    }
}
