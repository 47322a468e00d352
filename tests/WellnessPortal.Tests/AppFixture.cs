using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using Prisalin.WellnessPortal.MyViews.My_Vitals;
using Prisalin.Host;
using Xunit;

namespace WellnessPortal.Tests
{
    /// <summary>The replacement server on a free loopback port, with a copy of the sample data folder.</summary>
    public sealed class PortalFixture : IDisposable
    {
        public PortalServer.Server Server { get; }

        public PortalFixture()
        {
            // The sample data is copied so the server's writes never touch the folder under the
            // repository.
            var sample = Path.Combine(RepoRoot(), "stubs", "PortalServer", "SampleData");
            var data = NewFolder();
            CopyFolder(sample, data);
            // Each fixture, so each test class, gets its own data folder and server.
            Server = PortalServer.Server.Start(dataDir: data);
        }

        /// <summary>The app as the host starts it: a flavour, on a fresh device folder (or the given one).</summary>
        public Driver StartApp(string flavour = "nhc247", string device = null) => Driver.Start(flavour, Server.BaseUrl, device ?? NewFolder());

        /// <summary>The host program in a process of its own on a device folder: the commands, then quit (the app is closed as a phone closes it).</summary>
        public string RunHost(string flavour, string device, params string[] commands)
        {
            // Both pipes are redirected so the commands can be written in and the output read
            // back.
            var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
            foreach (var argument in new[] { Path.Combine(AppContext.BaseDirectory, "Host.dll"), "--flavour", flavour, "--server", Server.BaseUrl, "--data", device })
                start.ArgumentList.Add(argument);
            using (var host = Process.Start(start))
            {
                // Reading starts before the commands are written, so a full output pipe cannot
                // stall the host while WaitForExit waits.
                var output = host.StandardOutput.ReadToEndAsync();
                foreach (var command in commands)
                    host.StandardInput.WriteLine(command);
                // Without quit the host keeps reading input and WaitForExit never returns.
                host.StandardInput.WriteLine("quit");
                host.WaitForExit();
                return output.Result;
            }
        }

        /// <summary>Signs in on the login page (as a role of its picker) and waits while the app, asking the server, stays on it.</summary>
        public static Driver SignIn(Driver app, string user, string password, string role = null)
        {
            app.Type("EntryUserId", user);
            app.Type("EntryPassword", password);
            if (role != null)
                app.Pick("RolePicker", role);
            app.Tap("BtnLogin");
            // At most 25 turns of the app loop, stopping once the page leaves login. If it never
            // does, the app is returned anyway and the caller's assertions fail.
            for (int i = 0; i < 25 && app.Page is LUMISOFT.MyWellnessPortal.CtrlMyLogin; i++)
                app.Do(() => { });
            return app;
        }

        /// <summary>The app of a flavour with a user signed in (as a role of the login's picker) and past the welcome screen.</summary>
        public Driver EnterAs(string flavour, string user, string password, string role = null)
        {
            var app = SignIn(StartApp(flavour), user, password, role);
            app.Tap("Please Enter");
            return app;
        }

        /// <summary>Enters a reading on the tile's data-entry form: plus, the fields, Update.</summary>
        public static void Enter(Driver app, params (string field, string value)[] values)
        {
            app.Tap("plus");
            Assert.IsType<VitalDataEntry>(app.Page);
            foreach (var (field, value) in values)
                app.Type(field, value);
            app.Tap("Update");
        }

        /// <summary>
        /// Patient 1001 only.
        /// </summary>
        public string ServerObservations() => new HttpClient().GetStringAsync(Server.BaseUrl + "/api/PatientObservations?PatientDemographicsID=1001").Result;

        /// <summary>
        /// A unique folder under the temp path. Nothing here deletes it.
        /// </summary>
        public static string NewFolder() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "prisalin-tests", Guid.NewGuid().ToString("N"))).FullName;

        static string RepoRoot()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            // Tests must run from a folder below WellnessPortal.sln. Otherwise the walk reaches
            // the root, Parent is null and this throws.
            while (!File.Exists(Path.Combine(dir.FullName, "WellnessPortal.sln")))
                dir = dir.Parent;
            return dir.FullName;
        }

        static void CopyFolder(string from, string to)
        {
            foreach (var file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                var target = Path.Combine(to, Path.GetRelativePath(from, file));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                // No overwrite is needed: the target folder is always new.
                File.Copy(file, target);
            }
        }

        public void Dispose() => Server.Dispose();
    }

    // every test that starts the app shares its static state: they run one at a time; each class has its own server
    [CollectionDefinition("App")]
    public class AppCollection { }
}
