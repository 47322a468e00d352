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
    // A location loads the free slots; a date shows them; a slot asks to reserve it and opens the payment; a paid slot is booked.
    [Collection("App")]
    public class BookingTests : IClassFixture<PortalFixture>
    {
        readonly PortalFixture portal;

        public BookingTests(PortalFixture portal) { this.portal = portal; }

        [Fact]
        public void BookAppointment_ADateShowsItsSlots_AReservedSlotOpensThePayment_WhichTakesOnlyAKnownTransaction_AndBooksTheSlot()
        {
            // patient1 is patient 1001 in the sample data, as the transaction row checks below.
            var app = portal.EnterAs("patient", "patient1", "Patient#123");
            app.Tap("Find a Doctor");
            app.Type("EntryDoctorName", "Hale");
            app.Tap("Search");
            app.Tap("DHDaniel Hale");
            app.Pick("PracticeLocations", "Sunrise Nursing Home - Maple Wing");
            var days = MyWellness.VMPatientStatic.ProviderAppointmentDateSlots;
            // Only future slots are offered.
            Assert.All(days.SelectMany(d => d.Slots), s => Assert.True(s.StartTime > DateTime.Now));
            Assert.Equal(21, MyWellness.VMPracticeUserStatic.ActiveVirtualAppointment.ScheduleAppointment.PracticeLocationId);
            Assert.Equal(days.Count, ((SfCalendar)app.Find("cal")).DataSource.Count);
            // The test needs at least two offered days, and this day needs at least three slots
            // (index 1 is booked, index 2 is tried again).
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
            var start = day.Slots[1].StartTime.Value;
            // Slot buttons are labelled in hh:mm tt form and tapped by that text.
            var time = start.ToString("hh:mm tt");
            app.Tap(time);

            Assert.StartsWith($"Are you sure to reserve {time} slot", app.Dialog.Message);
            app.Answer("YES");
            var popup = Assert.IsType<ProcessTranxID>(app.Page);

            // The known transaction is added while the popup is open. 999999 is not in the store.
            portal.Server.Store.Insert("TransationMasters", new JsonObject { ["TranxID"] = "7700123", ["Amount"] = 45.0 });
            app.Type("TransactionIDMask", "999999");
            before = HostBridge.Dialogs.Count;
            app.Tap("Submit");
            Assert.Contains(HostBridge.Dialogs.Skip(before), d => d.Message == "Invalid transaction ID.");
            // Same instance: the refusal keeps the popup, it does not reopen it.
            Assert.Same(popup, app.Page);

            app.Type("TransactionIDMask", "7700123");
            app.Tap("Submit");
            Assert.IsType<AddVirtualVisit>(app.Page);
            var row = portal.Server.Store.Where("TransationMasters", t => (string)t["TranxID"] == "7700123").Single();
            Assert.Equal(1001, (long)row["PatientID"]);

            // the paid slot is booked at its time with the doctor and the location
            var visit = portal.Server.Store.Where("ScheduleAppointments", a => (long)a["providerID"] == 501 && (long)a["appointmentID"] > 9002).Single();
            // The server keeps an offset string, so it is compared in local time.
            Assert.Equal(start, DateTimeOffset.Parse((string)visit["startTime"]).LocalDateTime);
            Assert.Equal(21, (long)visit["practiceLocationID"]);
            Assert.Equal(1001, (long)visit["patientDemographicsID"]);

            // a location without slots offers none (not the last one's); the calendar no longer offers the booked slot
            app.Back();
            app.Pick("PracticeLocations", "Sunrise Virtual Clinic");
            Assert.Empty(MyWellness.VMPatientStatic.ProviderAppointmentDateSlots);
            before = HostBridge.Dialogs.Count;
            app.TapDate("cal", day.DateTime.Value);
            Assert.Contains(HostBridge.Dialogs.Skip(before), d => d.Message == "No Appointments available on this date");
            app.Pick("PracticeLocations", "Sunrise Nursing Home - Maple Wing");
            var free = MyWellness.VMPatientStatic.ProviderAppointmentDateSlots.Single(d => d.DateTime == day.DateTime).Slots;
            // The day now offers its original slots minus the booked start, in the same order.
            Assert.Equal(day.Slots.Where(s => s.StartTime != start).Select(s => s.StartTime), free.Select(s => s.StartTime));

            // the paid id books no second visit
            app.TapDate("cal", day.DateTime.Value);
            app.TapDate("cal", day.DateTime.Value);
            app.Tap(day.Slots[2].StartTime.Value.ToString("hh:mm tt"));
            app.Answer("YES");
            app.Type("TransactionIDMask", "7700123");
            before = HostBridge.Dialogs.Count;
            app.Tap("Submit");
            // The second use of a paid id is refused.
            Assert.Contains(HostBridge.Dialogs.Skip(before), d => d.Message == "This transaction ID has already been used.");
            app.Back();
            app.Back();

            // another doctor's calendar offers nothing before a location is picked
            app.Back();
            app.Back();
            app.Type("EntryDoctorName", "Raman");
            app.Tap("Search");
            app.Tap("PRPriya Raman");
            before = HostBridge.Dialogs.Count;
            app.TapDate("cal", day.DateTime.Value);
            Assert.Contains(HostBridge.Dialogs.Skip(before), d => d.Message == "No Appointments available on this date");

            // My Appointments lists the visit
            app.Back();
            app.Back();
            app.Back();
            app.Tap("My Dashboard");
            app.Tap("My Appointment");
            app.Tap("List");
            // Matched by the booked appointment's id and its date.
            Assert.Contains(MyWellness.VMScheduleAppointmentStatic.ScheduleAppointmentList, a => a.AppointmentID == (long)visit["appointmentID"] && a.DateOfAppointment == start.Date);
            // The list renders the date in ddd, MMM dd yyyy form.
            Assert.Contains(start.ToString("ddd, MMM dd yyyy"), app.Render());
        }
    }
}
