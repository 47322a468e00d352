/*
 * Checks the nursing-home dashboard's menu, first as a provider and then as a nurse: each item is
 * tapped, and either the content loaded into the ContainerObject view or the app's page is
 * checked, with Back returning to the menu between items.
 */
using LUMISOFT.MyWellnessPortal;
using Xamarin.Forms;
using Xunit;

namespace WellnessPortal.Tests
{
    // The nursing-home menu's extras (the profile, the placeholder pages, log out).
    [Collection("App")]
    public class ProviderMenuTests : IClassFixture<PortalFixture>
    {
        readonly PortalFixture portal;

        public ProviderMenuTests(PortalFixture portal) { this.portal = portal; }

        /// <summary>
        /// Menu items load their view into the ContentView named ContainerObject instead of pushing
        /// a page, so its Content is what the test inspects.
        /// </summary>
        static object Shown(Prisalin.Host.Driver app) => ((ContentView)app.Find("ContainerObject")).Content;

        [Fact]
        public void Menu_OpensTheProfileAndBusinessCenter_AndLogoutReturnsToSignIn()
        {
            var app = portal.EnterAs("nhc247", "drhale", "Provider#123");

            app.Tap("My Basic Profile");
            Assert.IsType<Prisalin.WellnessPortal.MyViews.ProviderDetails.ProviderCompleteProfile>(Shown(app));
            Assert.Equal(501, MyWellness.VMProviderStatic.SelectedProvider.ProviderId);
            app.Back();
            app.Tap("Business Center");
            Assert.IsType<EmptyTemplate>(Shown(app));
            app.Back();
            app.Tap("Logout");
            Assert.IsType<CtrlMyLogin>(app.Page);

            // the nurse's menu: her own profile, and Logout past her practice-location list
            app = portal.EnterAs("nhc247", "nurse1", "Nurse#123", "Nurse");
            app.Tap("Sunrise Nursing Home - Maple Wing");
            app.Tap("My Basic Profile");
            var shown = app.Render();
            Assert.Contains("Grace Okafor", shown);
            Assert.Contains("Professional Statement", shown);
            app.Back();
            app.Tap("Logout");
            Assert.IsType<CtrlMyLogin>(app.Page);
        }
    }
}
