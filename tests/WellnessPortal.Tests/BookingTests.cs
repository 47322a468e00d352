using System.Linq;
using LUMISOFT.MyWellnessPortal;
using Xamarin.Forms;
using Xunit;

namespace WellnessPortal.Tests
{
    // Job J35 past the calendar: a date of the visit's calendar shows its free slots; a slot asks to reserve it.
    [Collection("App")]
    public class BookingTests : IClassFixture<PortalFixture>
    {
        readonly PortalFixture portal;

        public BookingTests(PortalFixture portal) { this.portal = portal; }

        [Fact]
        public void BookAppointment_ADateShowsItsSlots_AndASlotAsksToReserveIt()
        {
            var app = portal.EnterAs("patient", "patient1", "Patient#123");
            app.Tap("Find a Doctor");
            app.Type("EntryDoctorName", "Hale");
            app.Tap("Search");
            app.Tap("DHDaniel Hale");
            app.Pick("PracticeLocations", "Sunrise Nursing Home - Maple Wing");
            var day = MyWellness.VMPatientStatic.ProviderAppointmentDateSlots[1];
            app.TapDate("cal", day.DateTime.Value);
            Assert.IsType<AddVirtualVisit>(app.Page);

            // a past day has no slots
            var before = HostBridge.Dialogs.Count;
            app.TapDate("cal", System.DateTime.Today.AddDays(-1));
            Assert.Contains(HostBridge.Dialogs.Skip(before), d => d.Message == "No Appointments available on this date");

            app.TapDate("cal", day.DateTime.Value);
            var slots = BindableLayout.GetItemsSource((BindableObject)app.Find("SlotList")).Cast<object>();
            Assert.Equal(day.Slots, slots);
            var time = day.Slots[1].StartTime.Value.ToString("hh:mm tt");
            app.Tap(time);

            Assert.StartsWith($"Are you sure to reserve {time} slot", app.Dialog.Message);
            app.Answer("YES");
            Assert.IsType<AddVirtualVisit>(app.Page);
        }
    }
}
