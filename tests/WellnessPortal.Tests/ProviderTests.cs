/*
 * Covers the patient's view of providers. Each test signs in as the seeded patient, opens a page
 * from the main page, and checks both the page type and the static view models in MyWellness that
 * the pages fill: selected provider, care team, appointment list. OpenDoctorHale runs a name
 * search and leaves the resulting list open for the tests that open a profile. Links to device
 * sign-in are checked through EssentialsHost.Requests, where the browser request is only recorded.
 */
using System;
using System.Linq;
using LUMISOFT.MyWellnessPortal;
using Prisalin.WellnessPortal.MyControls.Visual;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace WellnessPortal.Tests
{
    // Health devices, find a doctor, care team, booking, my appointments.
    [Collection("App")]
    public class ProviderTests : IClassFixture<PortalFixture>
    {
        readonly PortalFixture portal;

        public ProviderTests(PortalFixture portal) { this.portal = portal; }

        Prisalin.Host.Driver Patient()
        {
            var app = portal.EnterAs("patient", "patient1", "Patient#123");
            return app;
        }

        /// <summary>
        /// Types a name into the search and runs it; when the server finds a match the page becomes
        /// DoctorList.
        /// </summary>
        Prisalin.Host.Driver OpenDoctorHale()
        {
            var app = Patient();
            app.Tap("Find a Doctor");
            app.Type("EntryDoctorName", "Hale");
            app.Tap("Search");
            return app;
        }

        [Fact]
        public void FindADoctor_ByName_ListsTheDoctorAndOpensHisProfile()
        {
            var app = OpenDoctorHale();
            var list = Assert.IsType<DoctorList>(app.Page);
            Assert.Equal(501, Assert.Single(list.Providers).ProviderID);

            // The tapped text is the list cell's initials followed by the full name, which is how
            // the cell renders.
            app.Tap("DHDaniel Hale");

            Assert.IsType<ControlContainer>(app.Page);
            // Opening the profile sets the provider both as the selected one and on the active
            // virtual appointment's schedule, and both are checked.
            Assert.Equal(501, MyWellness.VMProviderStatic.SelectedProvider.ProviderId);
            Assert.Equal(501, MyWellness.VMPracticeUserStatic.ActiveVirtualAppointment.ScheduleAppointment.ProviderId);
            var shown = app.Render();
            Assert.Contains("Geriatrics, Wound Care", shown);
            Assert.Contains("Professional Statement", shown);
            Assert.Contains("Board Certifications", shown);
        }

        /// <summary>
        /// Search with no criteria neither navigates nor raises a dialog, so the count stays the
        /// same. An unknown name raises the no-record dialog, and only dialogs after the saved
        /// count are searched, so older ones cannot match. Clear empties the name before the
        /// speciality alone is searched.
        /// </summary>
        [Fact]
        public void FindADoctor_WithoutCriteriaStaysOnTheSearch_NoMatchSaysSo_AndASpecialityOfTheListFindsItsDoctor()
        {
            var app = Patient();
            app.Tap("Find a Doctor");

            var before = HostBridge.Dialogs.Count;
            app.Tap("Search");
            Assert.IsType<FindDoctor>(app.Page);
            Assert.Equal(before, HostBridge.Dialogs.Count);

            app.Type("EntryDoctorName", "Nobody");
            app.Tap("Search");
            Assert.IsType<FindDoctor>(app.Page);
            Assert.Contains(HostBridge.Dialogs.Skip(before), d => d.Message == "No record found");

            app.Tap("Clear");
            app.Pick("DropdownSpeciality", "Cardiovascular Disease");
            app.Tap("Search");
            Assert.Equal(503, Assert.Single(Assert.IsType<DoctorList>(app.Page).Providers).ProviderID);
        }

        [Fact]
        public void MyCareTeam_ListsThePrimaryAndTheSeenProviders_AndOpensAProfile()
        {
            var app = Patient();
            app.Tap("My Care Team");
            Assert.IsType<MyCareTeam>(app.Page);
            // The ids are compared as an ordered sequence, so the primary provider must come
            // first.
            Assert.Equal(new long[] { 501, 503 }, MyWellness.VMProviderStatic.CareTeamMemberList.Select(p => p.ProviderId));

            app.Tap("PRPriya Raman");

            Assert.IsType<ControlContainer>(app.Page);
            Assert.Equal(503, MyWellness.VMProviderStatic.SelectedProvider.ProviderId);
            Assert.Contains("Priya Raman", app.Render());
        }

        /// <summary>
        /// The static list must hold appointments 9002 then 9001; tapping List switches to
        /// MySchedule, whose render has to show the visit's date, provider and clinic.
        /// </summary>
        [Fact]
        public void MyAppointments_ListsTheScheduledVisitsWithTheirProvider()
        {
            var app = Patient();
            app.Tap("My Dashboard");
            app.Tap("My Appointment");
            Assert.IsType<MyAppointments>(app.Page);
            Assert.Equal(new long[] { 9002, 9001 }, MyWellness.VMScheduleAppointmentStatic.ScheduleAppointmentList.Select(a => a.AppointmentID));

            app.Tap("List");

            Assert.IsType<MySchedule>(app.Page);
            var shown = app.Render();
            Assert.Contains("Thu, Nov 19 2026", shown);
            Assert.Contains("Priya Raman", shown);
            Assert.Contains("Sunrise Virtual Clinic", shown);
        }

        /// <summary>
        /// Each device tap asks the platform to open a browser on the fixture server's sign-in
        /// route for that device, carrying the patient id; the request is recorded, not opened.
        /// </summary>
        [Fact]
        public void HealthDevices_OpenTheDeviceSignInOnThePortal()
        {
            var app = Patient();
            app.Tap("My Biometrics");
            app.Tap("My Devices");

            app.Tap("Withings");
            app.Tap("iHealth");

            Assert.Contains($"browser: {portal.Server.BaseUrl}/Withings/Login?PatientDemographicsID=1001", EssentialsHost.Requests);
            Assert.Contains($"browser: {portal.Server.BaseUrl}/iHealth/Login?PatientDemographicsID=1001", EssentialsHost.Requests);
        }
    }
}
