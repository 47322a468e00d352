using System;
using System.Linq;
using System.Text.Json.Nodes;
using LUMISOFT.MyWellnessPortal;
using Prisalin.WellnessPortal.MyViews.My_Appointment;
using Syncfusion.SfCalendar.XForms;
using Xamarin.Forms;
using Xunit;

namespace WellnessPortal.Tests
{
    // Job J35: a location loads the free slots; a date shows them; a slot asks to reserve it and opens the payment.
    [Collection("App")]
    public class BookingTests : IClassFixture<PortalFixture>
    {
        readonly PortalFixture portal;

        public BookingTests(PortalFixture portal) { this.portal = portal; }

        [Fact]
        public void BookAppointment_ADateShowsItsSlots_AReservedSlotOpensThePayment_WhichTakesOnlyAKnownTransaction()
        {
            var app = portal.EnterAs("patient", "patient1", "Patient#123");
            app.Tap("Find a Doctor");
            app.Type("EntryDoctorName", "Hale");
            app.Tap("Search");
            app.Tap("DHDaniel Hale");
            app.Pick("PracticeLocations", "Sunrise Nursing Home - Maple Wing");
            var days = MyWellness.VMPatientStatic.ProviderAppointmentDateSlots;
            Assert.All(days.SelectMany(d => d.Slots), s => Assert.True(s.StartTime > DateTime.Now));
            Assert.Equal(21, MyWellness.VMPracticeUserStatic.ActiveVirtualAppointment.ScheduleAppointment.PracticeLocationId);
            Assert.Equal(days.Count, ((SfCalendar)app.Find("cal")).DataSource.Count);
            var day = days[1];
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
            var popup = Assert.IsType<ProcessTranxID>(app.Page);

            portal.Server.Store.Insert("TransationMasters", new JsonObject { ["TranxID"] = "7700123", ["Amount"] = 45.0 });
            app.Type("TransactionIDMask", "999999");
            before = HostBridge.Dialogs.Count;
            app.Tap("Submit");
            Assert.Contains(HostBridge.Dialogs.Skip(before), d => d.Message == "Invalid transaction ID.");
            Assert.Same(popup, app.Page);

            app.Type("TransactionIDMask", "7700123");
            app.Tap("Submit");
            Assert.IsType<AddVirtualVisit>(app.Page);
            var row = portal.Server.Store.Where("TransationMasters", t => (string)t["TranxID"] == "7700123").Single();
            Assert.Equal(1001, (long)row["PatientID"]);
        }
    }
}
