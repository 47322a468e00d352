/*
 * Drives the portal app as a signed-in patient against the fixture's server and checks the report
 * flows by asserting on the current page, its rendered text, the server's document store and files
 * on disk. Every test signs in afresh through SignIn or Open. The "App" collection keeps these
 * tests from running in parallel with others in that collection. Uploads are checked from both
 * ends: the DocumentsSchemas rows the server keeps and the app's static document list. Downloads
 * are checked by comparing the saved file byte for byte with the blob the server holds.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using LUMISOFT.MyWellnessPortal;
using Prisalin.WellnessPortal.MyControls;
using Xamarin.Forms;
using Xunit;

namespace WellnessPortal.Tests
{
    // Lab and imaging reports (group tile → report tiles → download → viewer), the document uploader, my chart.
    [Collection("App")]
    public class ReportsTests : IClassFixture<PortalFixture>
    {
        /// <summary>
        /// Fixture shared by all tests of this class; xUnit creates it once and passes it to the
        /// constructor.
        /// </summary>
        readonly PortalFixture portal;

        public ReportsTests(PortalFixture portal) { this.portal = portal; }

        /// <summary>
        /// Each call signs in again as the patient account and returns the driver for that new
        /// session.
        /// </summary>
        Prisalin.Host.Driver SignIn()
        {
            var app = portal.EnterAs("patient", "patient1", "Patient#123");
            return app;
        }

        /// <summary>
        /// Signs in, then walks dashboard → report screen → group menu button; tapping the group
        /// name a second time later opens its tiles.
        /// </summary>
        Prisalin.Host.Driver Open(string screen, string group)
        {
            var app = SignIn();
            app.Tap("My Dashboard");
            app.Tap(screen);
            app.Tap(group);   // the menu button below the tile
            return app;
        }

        /// <summary>
        /// Counts the server's DocumentsSchemas rows whose GroupName matches exactly, to show
        /// whether an upload reached the server.
        /// </summary>
        int ServerDocuments(string group) => portal.Server.Store.Where("DocumentsSchemas", d => PortalServer.J.Str(d, "GroupName") == group).Count;

        [Fact]
        public async System.Threading.Tasks.Task AnUploadedPicture_ComesBackInTheReportList_WithItsDateAndComment_AndIsShared()
        {
            // A fresh folder, so no file from another test can be picked.
            var picture = Path.Combine(PortalFixture.NewFolder(), "culture.png");
            // The same array is later compared with the served thumbnail and with the device's
            // saved copy, showing the file passed through unchanged.
            var bytes = new byte[] { 0x89, 0x50, 0x4E, 0x47, 13, 10, 26, 10, 1, 2, 3, 4, 5, 250, 251 };
            File.WriteAllBytes(picture, bytes);

            var app = Open("Labs", "Microbiology");
            app.Tap("plus");
            Assert.IsType<DocumentUploader>(app.Page);
            app.Pick("DocTypes", "Microbiology");
            // This date must come back as the 2025-12-01 prefix of CreationDateTime checked below.
            app.TapDate("dateOfBirth", new DateTime(2025, 12, 1));
            app.Tap("Next");
            // Queues the path for the test file picker before the button that reads it is tapped.
            app.Picker.NextFiles.Add(picture);
            app.Tap("Add File");
            app.Tap("Next");
            app.Type("Editor", "CBC from 1 Dec, two pages");
            app.Tap("Upload");
            Assert.Contains("UPLOAD SUCCESS", app.Render());
            app.Tap("Go Back");
            Assert.IsType<MyLabResult>(app.Page);
            // Single() fails if the upload made no row or more than one for the group.
            var sent = portal.Server.Store.Where("DocumentsSchemas", d => PortalServer.J.Str(d, "GroupName") == "Microbiology").Single();
            Assert.Equal("CBC from 1 Dec, two pages", PortalServer.J.Str(sent, "Comments"));
            Assert.StartsWith("2025-12-01", PortalServer.J.Str(sent, "CreationDateTime"));

            // a new sign-in reads it from the server: group row → report tiles → viewer
            app = Open("Labs", "Microbiology");
            // Tapping the group row swaps the page's content to the report tiles instead of
            // pushing a new page.
            app.Tap("Microbiology");
            Assert.IsType<MyReportTiles>(((ContentPage)app.Page).Content);
            var thumbnail = (UriImageSource)((CustomCachedImage)app.Find("DocImage")).Source;
            // The thumbnail URI is fetched over HTTP and must return exactly the uploaded bytes.
            Assert.Equal(bytes, await new HttpClient().GetByteArrayAsync(thumbnail.Uri));
            Assert.DoesNotContain("CustomContentCircularProgressBar", app.Render());   // the row's loading bar goes once the picture is shown
            // The tile is labelled with the chosen date in MMM dd,yyyy form.
            app.Tap("Dec 01,2025");
            var viewer = Assert.IsType<DocumnetViewer>(app.Page);
            Assert.Equal(".png", viewer.ActiveDocumentsSchema.DocumentExtention);
            // the shown report is shared as the file the device saved
            app.Tap("ShareAsset");
            // The last Essentials request records the share, carrying the group name and the local
            // path.
            Assert.Equal("share file: Microbiology: " + viewer.Localpath, Xamarin.Essentials.EssentialsHost.Requests.Last());
            Assert.Equal(bytes, File.ReadAllBytes(viewer.Localpath));
        }

        [Fact]
        public void AnUploadThatFails_IsToldAndListedNowhere_AndCanBeSentAgain()
        {
            var picture = Path.Combine(PortalFixture.NewFolder(), "blood.png");
            File.WriteAllBytes(picture, new byte[] { 0x89, 0x50, 0x4E, 0x47, 13, 10, 26, 10, 7, 7 });
            var app = Open("Labs", "Hematology");
            app.Tap("plus");
            app.Pick("DocTypes", "Hematology");
            app.Tap("Next");
            app.Picker.NextFiles.Add(picture);
            app.Tap("Add File");
            app.Tap("Next");
            var uploader = (DocumentUploader)app.Page;
            // App-side list size before the failing upload, compared after each attempt.
            var listed = MyWellness.VMPatientHealthStatic.DocumentDetailList.Count;

            // Points the app at an address the fixture server does not serve so the upload fails;
            // finally restores the fixture URL even if the tap throws, so the retry and later
            // tests reach the server.
            MyWellness.WebURI = "http://127.0.0.1:9";
            try { app.Tap("Upload"); }
            finally { Prisalin.Host.Driver.PointAt(portal.Server.BaseUrl); }

            Assert.Equal("The file(s) could not be uploaded. Please try again.", HostBridge.Dialogs.Last().Message);
            // The uploader stays on step 3, where Upload is, so a retry is a single tap.
            Assert.Equal(3, uploader.CurrentStep);
            Assert.Equal(listed, MyWellness.VMPatientHealthStatic.DocumentDetailList.Count);
            app.Tap("Upload");
            Assert.Contains("UPLOAD SUCCESS", app.Render());
            Assert.Equal(listed + 1, MyWellness.VMPatientHealthStatic.DocumentDetailList.Count);
            // Exactly one server row shows the failed attempt left nothing behind.
            Assert.Equal(1, ServerDocuments("Hematology"));
        }

        [Fact]
        public void ADicomReport_IsDownloadedToTheDevice_ThenPlayed()
        {
            var app = Open("Imaging", "Cardiology");
            app.Tap("Dicom Images");   // the group row: the first opening downloads the file
            // The device stores the file under Documents, named by the document id plus its
            // extension.
            var saved = Path.Combine(Prisalin.Host.DataBaseAccess.DataFolder, "Documents", "7d3c2f1e-5b8a-4c61-9e0f-2a1b3c4d5e02.dcm");
            Assert.Equal(portal.Server.Store.GetBlob("documents/7d3c2f1e-5b8a-4c61-9e0f-2a1b3c4d5e02"), File.ReadAllBytes(saved));

            // Going back and tapping again: this opening finds the saved file and shows the
            // player.
            app.Back();
            app.Tap("Dicom Images");
            Assert.IsType<DicomPlayer>(app.Page);
            Assert.Contains("Echocardiogram clip", app.Render());
        }

        [Fact]
        public void AReportTheServerCannotSend_IsNotSavedAsItsFile()
        {
            // A new id, so no file with this name can exist beforehand.
            var id = Guid.NewGuid();
            portal.Server.Store.Insert("DocumentsSchemas", new System.Text.Json.Nodes.JsonObject
            {
                ["DocumentId"] = id.ToString(), ["PatientDemographicsId"] = 1001, ["DocumentCatId"] = 1, ["GroupID"] = 9, ["DocumentTypeId"] = 55,
                ["DocumentName"] = "Holter Images", ["SubGroupName"] = "Holter Images", ["GroupName"] = "Cardiology", ["DocumentExtention"] = ".dcm",
                ["Comments"] = "Holter clip", ["CreatedBy"] = 1001, ["CreationDateTime"] = "2026-10-22T10:00:00",
            });   // no file stored for it: the download answers 404
            var app = Open("Imaging", "Cardiology");
            app.Tap("Holter Images");
            // The failed download must leave no file named after the document id.
            Assert.False(File.Exists(Path.Combine(Prisalin.Host.DataBaseAccess.DataFolder, "Documents", id + ".dcm")));
        }

        [Fact]
        public void TheUploader_GoesNoFurtherWithoutATypeOrAPicture()
        {
            var app = Open("Imaging", "CT/MRI");
            app.Tap("plus");
            var uploader = Assert.IsType<DocumentUploader>(app.Page);

            app.Tap("Next");   // no type chosen
            // The step stays at 1 while no type is chosen.
            Assert.Equal(1, uploader.CurrentStep);

            app.Pick("DocTypes", "MRI");
            app.Tap("Next");
            app.Tap("Next");   // no picture picked
            Assert.Equal(2, uploader.CurrentStep);
            // The date step stays InProgress, so step 2 was not completed.
            Assert.Equal(Syncfusion.XForms.ProgressBar.StepStatus.InProgress, uploader.documentUploadStatus.UploadDate);
            Assert.True(app.Has("listView"));   // the pictures of step 2
            // Nothing reached the server for this group.
            Assert.Equal(0, ServerDocuments("CT/MRI"));
        }

        [Fact]
        public void MyChart_OpensEachOfItsPages()
        {
            var app = SignIn();
            app.Tap("My Chart");
            Assert.IsType<MyHealthChart>(app.Page);
            // CPMyChart is a Grid holding the chart pages; each check requires exactly one visible
            // child.
            var pages = (Grid)app.Find("CPMyChart");
            Assert.IsType<MyClinicalNotes>(pages.Children.Single(c => c.IsVisible));
            // Each button must make its own page the single visible child; Import Health Summary
            // shows the ComingSoon page.
            foreach (var (button, page) in new[] { ("My LVC Notes", typeof(MyLVCNotes)), ("Import Health Summary", typeof(Prisalin.WellnessPortal.MyViews.ComingSoon)),
                ("My Prescription Orders", typeof(MyPrescriptionOrders)), ("My Lab Orders", typeof(MyLabOrders)), ("My Diagnostics Orders", typeof(MyDiagnosticsOrders)) })
            {
                app.Tap(button);
                Assert.IsType(page, pages.Children.Single(c => c.IsVisible));
            }
        }
    }
}
