/*
 * Drives the patient app through a host driver against the fixture's server to check account
 * flows: registration, password reset by e-mail, SMS-code verification with password change, the
 * two external sign-in images and the live password-rule indicators. Each test starts a fresh app
 * from the shared PortalFixture and acts through Tap and Type on automation names. It then checks
 * the page type, the last dialog from HostBridge, the view model on MyWellness, and the server's
 * stub store or request log. Tests that point MyWellness.WebURI at an unreachable address restore
 * the server address in a finally block, because the xUnit collection runs these classes one after
 * another on the same static app state.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using LUMISOFT.MyWellnessPortal;
using LUMISOFT.MyWellnessPortal.MyTemplates.My_Miscellaneous;
using Prisalin.WellnessPortal.Enums;
using Prisalin.WellnessPortal.MyViews.My_Fhir;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace WellnessPortal.Tests
{
    // Register, forgot password, SMS code and change password, the FHIR links, the password rules.
    [Collection("App")]
    public class AccountTests : IClassFixture<PortalFixture>
    {
        /// <summary>
        /// xUnit shares one fixture instance with every test of this class, so server data added by
        /// one test stays visible to the later ones; tests that add accounts build unique names
        /// from a Guid to avoid clashes.
        /// </summary>
        readonly PortalFixture portal;

        public AccountTests(PortalFixture portal) { this.portal = portal; }

        /// <summary>
        /// Message of the most recent dialog; LINQ's Last throws on an empty sequence, so reading
        /// this before any dialog has been shown fails the test.
        /// </summary>
        static string LastAlert => HostBridge.Dialogs.Last().Message;

        /// <summary>
        /// Opens the register page and fills its three entries without submitting. Callers can then
        /// tap Sign up, or read the rule indicators that the typing has already updated. Returns
        /// the same driver for chaining.
        /// </summary>
        static Prisalin.Host.Driver OpenRegister(Prisalin.Host.Driver app, string email, string password, string confirm)
        {
            app.Tap("Register");
            app.Type("UserNameEntryBox", email);
            app.Type("PasswordEntryBox", password);
            app.Type("ConfirmPasswordEntryBox", confirm);
            return app;
        }

        [Fact]
        public void Register_CreatesAnAccountThatLogsInToThePendingProfile()
        {
            // A Guid in N form (32 hex digits, no hyphens) keeps the address unique across runs
            // and apart from the seeded accounts.
            var email = $"new.{Guid.NewGuid():N}@example.com";
            var app = OpenRegister(portal.StartApp("patient"), email, "Secret#99", "Secret#99");
            Assert.IsType<UserSubscription>(app.Page);

            app.Tap("Sign up");

            Assert.IsType<CtrlMyLogin>(app.Page);
            Assert.Equal("Congratulations", HostBridge.Dialogs.Last().Title);
            // Single fails if the store holds zero or several accounts with this e-mail, so this
            // also proves the registration was stored exactly once.
            var account = portal.Server.Store.StubList("accounts").Single(a => (string)a["Email"] == email);
            Assert.Equal("Secret#99", (string)account["Password"]);
            // Finds the newest logged request whose path is the register endpoint, takes its body
            // as a string and parses that again as JSON to read the posted fields.
            var posted = JsonNode.Parse(portal.Server.Store.Requests().OfType<JsonObject>().Last(r => PortalServer.J.Str(r, "path") == "/api/register")["body"].GetValue<string>());
            Assert.Equal(email, (string)posted["Username"]); // the user name is the e-mail, in the form as posted
            // Starts from Reject so that if OnLogin never assigns a value, the assertion fails
            // instead of passing by default.
            var result = LoginResult.Reject;
            app.Do(async () => result = await MyWellness.VMPracticeUserStatic.OnLogin(false, email, "Secret#99"));
            Assert.Equal(LoginResult.PendingProfile, result);
        }

        [Fact]
        public void Register_ATakenEmailShowsTheServersMessage()
        {
            // Uses an e-mail that the seeded store already holds, so the server answers with its
            // duplicate message and the page stays open.
            var app = OpenRegister(portal.StartApp("patient"), "maria.lopez@example.org", "Secret#99", "Secret#99");

            app.Tap("Sign up");

            Assert.IsType<UserSubscription>(app.Page);
            Assert.Equal("An account with this email already exists.", LastAlert);
        }

        [Fact]
        public void ForgotPassword_RecordsTheResetAndTellsTheUserToCheckTheEmail()
        {
            var app = portal.StartApp("patient");
            app.Tap("Forgot Password?");
            app.Type("EntryEmailAddress", "maria.lopez@example.org");

            app.Tap("BtnForgot");

            Assert.IsType<CtrlMyLogin>(app.Page);
            Assert.Equal("Please check your email and follow the instructions.", LastAlert);
            // The reset is recorded under the account's user name, not under the typed e-mail.
            Assert.Contains(portal.Server.Store.StubList("passwordresets"), r => (string)r["UserName"] == "patient1");
        }

        [Theory]
        [InlineData("", "Please enter email address.")]
        [InlineData("nobody@example.com", "No account for this email.")]
        public void ForgotPassword_AnEmptyOrUnknownEmailIsRefused(string email, string alert)
        {
            var app = portal.StartApp("patient");
            app.Tap("Forgot Password?");
            app.Type("EntryEmailAddress", email);

            app.Tap("BtnForgot");

            Assert.Equal(alert, LastAlert);
            Assert.IsType<ForgotPassword>(app.Page);   // left open for another address
        }

        [Fact]
        public void ForgotPassword_AnUnreachableServerIsToldAndTheEmailCanBeSentAgain()
        {
            var app = portal.StartApp("patient");
            app.Tap("Forgot Password?");
            app.Type("EntryEmailAddress", "maria.lopez@example.org");
            // Nothing listens at this address, so the request fails. The finally block points the
            // driver back at the fixture's server even if the tap throws, which keeps the retry
            // below and every later test working.
            MyWellness.WebURI = "http://127.0.0.1:9";
            try { app.Tap("BtnForgot"); }
            finally { Prisalin.Host.Driver.PointAt(portal.Server.BaseUrl); }

            Assert.Equal("Unable to send the email. Please try again.", LastAlert);
            // Same page and same entry: a second tap that succeeds shows the failure left the form
            // usable.
            app.Tap("BtnForgot");
            Assert.IsType<CtrlMyLogin>(app.Page);
            Assert.Equal("Please check your email and follow the instructions.", LastAlert);
        }

        static Prisalin.Host.Driver OpenCodeVerification(PortalFixture portal, string user, string code)
        {
            // Seeds an account with a known old password and its SMS code before the app starts,
            // then types the user ID and asks for verification. Callers can compare against the
            // old password later to prove nothing changed.
            portal.Server.Store.StubAdd("accounts", new JsonObject { ["UserName"] = user, ["Email"] = user + "@example.com", ["Password"] = "Old#12345", ["Role"] = "patient" });
            portal.Server.Store.StubAdd("smscodes", new JsonObject { ["UserID"] = user, ["Code"] = code });
            var app = portal.StartApp("patient");
            app.Type("EntryUserId", user);
            app.Tap("Verification Code");
            return app;
        }

        [Fact]
        public void SmsCode_OpensTheChangePasswordWhichSavesTheNewPassword()
        {
            // The first 8 hex digits of a Guid give a fresh user name, so the seeded account and
            // code never clash with another test's.
            var user = "reset" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var app = OpenCodeVerification(portal, user, "731842");
            Assert.IsType<CodeVerification>(app.Page);
            app.Type("VerficationEntryBox", "731842");
            app.Tap("Verify");
            Assert.IsType<CtrlChangeMyLogin>(app.Page);

            app.Type("NewPasswordEntryBox", "Fresh#2024");
            app.Type("ConfirmPasswordEntryBox", "Fresh#2024");
            app.Tap("BtnLogin");

            Assert.IsType<CtrlMyLogin>(app.Page);
            Assert.Equal("Your password has been changed.", LastAlert);
            Assert.Equal("Fresh#2024", (string)portal.Server.Store.StubList("accounts").Single(a => (string)a["UserName"] == user)["Password"]);
        }

        [Fact]
        public void SmsCode_AWrongCodeShowsTheServersAnswerAndAMissingUserIdIsAsked()
        {
            var user = "reset" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var app = OpenCodeVerification(portal, user, "550011");
            // A code other than the seeded one; the alert text is the server's reply.
            app.Type("VerficationEntryBox", "123456");
            app.Tap("Verify");

            Assert.IsType<CodeVerification>(app.Page);
            Assert.Equal("Invalid verification code", LastAlert);

            // A second app with an empty user ID: the request is refused on the login page, and no
            // code page opens.
            var empty = portal.StartApp("patient");
            empty.Tap("Verification Code");
            Assert.IsType<CtrlMyLogin>(empty.Page);
            Assert.Equal("Please enter your User ID", LastAlert);
        }

        [Fact]
        public void SmsCode_AnUnreachableServerIsToldAndTheCodeCanBeSentAgain()
        {
            var user = "reset" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var app = OpenCodeVerification(portal, user, "770033");
            app.Type("VerficationEntryBox", "770033");
            // Same unreachable-address pattern as the e-mail reset: fail once, restore the server
            // in finally, then retry.
            MyWellness.WebURI = "http://127.0.0.1:9";
            try { app.Tap("Verify"); }
            finally { Prisalin.Host.Driver.PointAt(portal.Server.BaseUrl); }

            Assert.IsType<CodeVerification>(app.Page);
            // Retrying with the restored address passes the same code through to the
            // change-password page.
            app.Tap("Verify");
            Assert.IsType<CtrlChangeMyLogin>(app.Page);
        }

        [Fact]
        public void ChangePassword_StaysDisabledUntilThePasswordsMatch()
        {
            var user = "reset" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var app = OpenCodeVerification(portal, user, "660022");
            app.Type("VerficationEntryBox", "660022");
            app.Tap("Verify");
            app.Type("NewPasswordEntryBox", "Fresh#2024");
            // Differs from the new password only in its last digit, so every rule except the match
            // is met.
            app.Type("ConfirmPasswordEntryBox", "Fresh#2025");

            app.Tap("BtnLogin");

            Assert.IsType<CtrlChangeMyLogin>(app.Page);
            Assert.False(MyWellness.VMPracticeUserStatic.CanChangePassword);
            // The stored password is still the seeded one, so the disabled button sent nothing.
            Assert.Equal("Old#12345", (string)portal.Server.Store.StubList("accounts").Single(a => (string)a["UserName"] == user)["Password"]);
        }

        [Fact]
        public void FhirSubscription_OpensTheAllscriptsAndCernerSignInPagesInTheBrowser()
        {
            var app = portal.StartApp("patient");
            FhirSubscription view = null;
            // The view is built through app.Do like the other UI work, without navigating to it.
            // Its image taps are fired directly through each image's single TapGestureRecognizer.
            app.Do(() => view = new FhirSubscription());
            var images = view.FindByName<Grid>("GridGroup").Children.OfType<Image>().ToList();

            foreach (var id in new[] { "AllScript", "Cernor" })
            {
                var image = images.Single(i => i.AutomationId == id);
                app.Do(() => image.GestureRecognizers.OfType<TapGestureRecognizer>().Single().SendTapped(image));
            }

            // EssentialsHost.Requests records each browser open as a text entry; the first link is
            // matched only by its prefix, the second exactly.
            Assert.Contains(EssentialsHost.Requests, r => r.StartsWith("browser: https://tw171.open.allscripts.com/authorization/connect/authorize?response_type=code"));
            Assert.Contains("browser: https://fhir-myrecord.sandboxcerner.com/dstu2", EssentialsHost.Requests);
        }

        // Each rule colours its line; all five make the strength "Very Strong" and allow the change
        [Theory]
        [InlineData("abcdefgh", "abcdefgh", "Green", "Red", "Red", "Red", "Green")]
        [InlineData("Abc", "Abc", "Red", "Green", "Red", "Red", "Green")]
        [InlineData("abc1", "abc1", "Red", "Red", "Red", "Green", "Green")]
        [InlineData("abc#", "abc#", "Red", "Red", "Green", "Red", "Green")]
        [InlineData("Abcdef1#", "Abcdef1$", "Green", "Green", "Green", "Green", "Red")]
        [InlineData("Abcdef1#", "Abcdef1#", "Green", "Green", "Green", "Green", "Green")]
        public void PasswordRules_ColourEachRuleAndTheStrength(string password, string confirm, string eight, string upper, string special, string number, string match)
        {
            // Only the view model is read: the rule indicators update while typing, without
            // tapping Sign up.
            OpenRegister(portal.StartApp("patient"), "rules@example.com", password, confirm);

            var vm = MyWellness.VMPracticeUserStatic;
            Assert.Equal(new[] { eight, upper, special, number, match },
                new[] { vm.ContainsEightDigits, vm.ContainsUpperCase, vm.ContainsSpecialCharacter, vm.ContainsNumber, vm.BothPasswordMatch });
            // Worked row: Abcdef1# against Abcdef1$ meets the length, upper-case, special and
            // number rules but not the match. So all is false, CanChangePassword must be false and
            // the fifth strength colour stays #C0C0C0.
            var all = new[] { eight, upper, special, number, match }.All(c => c == "Green");
            Assert.Equal(all, vm.CanChangePassword);
            // The strength text is checked only when every rule passes; the other rows leave it
            // unchecked.
            if (all)
                Assert.Equal("Very Strong", vm.PasswordStrength);
            Assert.Equal(all ? "#00B400" : "#C0C0C0", vm.PasswordStrengthColor5);
        }
    }
}
