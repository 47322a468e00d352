/*
 * Shows a list of document tiles (CtrlDocuments) and handles taps and downloads for each
 * DocumentsSchema entry. Tapping a tile or gallery image either pushes a DocumnetViewer page or
 * raises SelectedDocument, depending on MyWellness.AppMode.AppType. Viewing a report first asks
 * ISaveAndLoad.LoadFile for a local copy. If there is none and the device is online, it POSTs the
 * serialized report with the bearer token to DocumentURI and stores the returned stream; if a copy
 * exists, it opens DicomPlayer. Images that load successfully are re-encoded as PNG and stored
 * through the same ISaveAndLoad service.
 */
using LUMISOFT.MyWellnessPortal.My_Interfaces;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Prisalin.WellnessPortal.MyModels;
namespace LUMISOFT.MyWellnessPortal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyReportTiles : ContentView
    {
        HttpClient client;
        /// <summary>The host of the document download (the portal's mobile API).</summary>
        public static string DocumentURI { get; set; } = "https://mwpmobile.clinic.example";
        public TapLockVars TapLockVars { get; set; }
        /// <summary>
        /// Walked by DownloadDocumet to fetch every entry that is not yet stored locally.
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<DocumentsSchema> DocumentList;
        /// <summary>
        /// When no local copy exists, this only downloads and saves the file without opening it, so
        /// a later call finds the file and opens DicomPlayer. Every exception is swallowed, so
        /// callers cannot tell success from failure.
        /// </summary>
        private async Task DownloadSingleDocumet(DocumentsSchema report)
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    // The token is read from MyWellness.access_token on each call, so a refreshed
                    // token is picked up by the next download.
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", MyWellness.access_token.access_token);
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                    // Only an exact empty string counts as "not stored" in this method.
                    string LocalFilePath = await DependencyService.Get<ISaveAndLoad>().LoadFile(report);

                    // CHECK IF FILE NOT PRESENT , DOWNLOAD IT
                    if (LocalFilePath == "")
                    {
                        // When offline, the user is alerted and the method returns without
                        // navigating.
                        if (Connectivity.NetworkAccess != NetworkAccess.Internet)
                        {
                            await Application.Current.MainPage.DisplayAlert(MyWellness.AppName, "Internet connection not found.", "OK");
                            return;
                        }
                        try
                        {
                            string Body = default;
                            // Body is assigned inside the lambda, so it is set before the await
                            // completes and StringContent uses it.
                            await Task.Run(() => Body = JsonConvert.SerializeObject(report));
                            var content = new StringContent(Body, null, "application/json");
                            HttpResponseMessage data = await client.PostAsync(new Uri(DocumentURI + "/api/DocumentUploader/DownloadDocument"), content);

                            Stream downloadBytes = await data.Content.ReadAsStreamAsync();

                            // A failed status or an empty body leaves nothing saved.
                            if (data.IsSuccessStatusCode && downloadBytes.Length > 0)
                            {
                                string BaseDirectory = await DependencyService.Get<ISaveAndLoad>().SaveDocument(report, downloadBytes);
                            }
                            // Returns right after saving, so the user must tap again to open the
                            // downloaded file.
                            return;
                        }
                        catch (Exception)
                        {
                            return;
                        }
                    }
                    // Reached only when LoadFile already returned a path.
                    await Navigation.PushAsync(new DicomPlayer(LocalFilePath, report));

                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Prefetches each entry in DocumentList. If the device goes offline, the alert ends the
        /// whole loop. A failure on one item is caught by the inner catch, so the loop moves on to
        /// the next report.
        /// </summary>
        private async Task DownloadDocumet()
        {
            try
            {

                foreach (DocumentsSchema report in DocumentList)
                {
                    using (HttpClient client = new HttpClient())
                    {
                        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", MyWellness.access_token.access_token);
                        client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                        string LocalFilePath = await DependencyService.Get<ISaveAndLoad>().LoadFile(report);

                        // CHECK IF FILE NOT PRESENT , DOWNLOAD IT
                        if (LocalFilePath == null || string.IsNullOrEmpty(LocalFilePath))
                        {
                            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
                            {
                                await Application.Current.MainPage.DisplayAlert(MyWellness.AppName, "Internet connection not found.", "OK");
                                return;
                            }
                            try
                            {
                                string Body = default;
                                await Task.Run(() => Body = JsonConvert.SerializeObject(report));
                                var content = new StringContent(Body, null, "application/json");
                                HttpResponseMessage data = await client.PostAsync(new Uri(DocumentURI + "/api/DocumentUploader/DownloadDocument"), content);

                                // With PatientDemographicsId 7, DocumentCatId 3 and DocumentId 12,
                                // this gives WebURI +
                                // "/api/DocumentsSchemas/GetDocument?PatientID=7&DocumentID=3&FolderID=12".
                                string url = MyWellness.WebURI + "/api/DocumentsSchemas/GetDocument?PatientID=" + report.PatientDemographicsId
                               + "&DocumentID=" + report.DocumentCatId + "&FolderID=" + report.DocumentId;

                                HttpResponseMessage Siteresponse = await client.GetAsync(url);
                                // The saved bytes come from the POST response in data, not from
                                // Siteresponse.
                                Stream downloadBytes = await data.Content.ReadAsStreamAsync();

                                if (data.IsSuccessStatusCode && downloadBytes.Length > 0)
                                {
                                    await DependencyService.Get<ISaveAndLoad>().SaveDocument(report, downloadBytes);
                                    string modalReport = JsonConvert.SerializeObject(report);
                                }
                            }
                            catch { }
                        }
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Copies from the stream's current position to its end into a new byte array.
        /// </summary>
        static byte[] SaveStreamIntoBytes(Stream input)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                input.CopyTo(ms);
                return ms.ToArray();
            }
        }

        private async void OnViewReport(object sender, EventArgs e)
        {
            // The button's BindingContext must be the DocumentsSchema for its tile.
            DocumentsSchema root = (DocumentsSchema)(sender as Button).BindingContext;
            await DownloadSingleDocumet(root);
        }
        public event EventHandler SelectedDocument;

        /// <summary>
        /// Used in LVC mode to hand the report and its path to a subscriber, wrapped in
        /// DocumentsSchemaArgs.
        /// </summary>
        protected virtual void OnSelectDocument(DocumentsSchema args, string Path)
        {
            SelectedDocument?.Invoke(this, new DocumentsSchemaArgs(args, Path));
        }
        public MyReportTiles()
        {
            InitializeComponent();
            // Only this constructor subscribes to ItemTapped; the list-taking constructor does
            // not.
            CtrlDocuments.ItemTapped += CtrlDocuments_ItemTapped;
        }
        /// <summary>
        /// In ALDANIX mode this opens DocumnetViewer on report.Path. In LVC mode it raises
        /// SelectedDocument, and any other mode does nothing. Errors, such as a null report, are
        /// swallowed.
        /// </summary>
        private async void CtrlDocuments_ItemTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            try
            {
                var report = e.ItemData as DocumentsSchema;

                if (MyWellness.AppMode.AppType == AppModeType.ALDANIX)
                {
                    DocumnetViewer App = new DocumnetViewer(report.Path, report);
                    await Navigation.PushAsync(App);
                }
                else if (MyWellness.AppMode.AppType == AppModeType.LVC)
                {
                    OnSelectDocument(report, report.Path);
                }
            }
            catch
            {
            }
        }
        public MyReportTiles(System.Collections.ObjectModel.ObservableCollection<DocumentsSchema> documentList)
        {
            InitializeComponent();
            // Binds the title to SelectedDocumentTitle on MyWellness.VMPracticeUserStatic.
            this.SetBinding(Page.TitleProperty, new Binding("SelectedDocumentTitle", BindingMode.Default, null, null, null, MyWellness.VMPracticeUserStatic));
            CtrlDocuments.ItemsSource = documentList;
            // An empty list throws here. When the first item is ".dcm", its download starts
            // without being awaited, so the constructor returns at once.
            if (documentList[0].DocumentExtention == ".dcm")
                DownloadSingleDocumet(documentList[0]);
        }



        /// <summary>
        /// Writes the bytes on a worker thread to MyDocuments as "&lt;DocumentId&gt;.jpg" and
        /// returns that path. For example, DocumentId 42 gives ".../42.jpg", and a second save with
        /// the same id overwrites it.
        /// </summary>
        public async Task<string> SaveDocument(DocumentsSchema gallery, byte[] bytes)
        {
            string localPath = null;
            await Task.Run(() =>
            {
                var documentsPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
                localPath = Path.Combine(documentsPath, gallery.DocumentId.ToString() + ".jpg");
                File.WriteAllBytes(localPath, bytes);
                return localPath;

            });

            return localPath;
        }



        /// <summary>
        /// Uses the same mode dispatch as CtrlDocuments_ItemTapped, but takes the report from the
        /// tapped view's BindingContext.
        /// </summary>
        private async void OpenGalleryImage_OnTapped(object sender, EventArgs e)
        {
            try
            {
                var report = (sender as Xamarin.Forms.View).BindingContext as DocumentsSchema;

                if (MyWellness.AppMode.AppType == AppModeType.ALDANIX)
                {
                    DocumnetViewer App = new DocumnetViewer(report.Path, report);
                    await Navigation.PushAsync(App);
                }
                else if (MyWellness.AppMode.AppType == AppModeType.LVC)
                {
                    OnSelectDocument(report, report.Path);
                }
            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// Runs after the cached image loads successfully. It re-encodes the image as PNG and
        /// stores it for the bound report, and skips views whose context is not a DocumentsSchema.
        /// </summary>
        private async void ImgFile_DownloadProgress(object sender, FFImageLoading.Forms.CachedImageEvents.SuccessEventArgs e)
        {
            try
            {
                var report = (sender as Xamarin.Forms.View).BindingContext as DocumentsSchema;

                if (report != null)
                {
                    byte[] bytes = await (sender as Prisalin.WellnessPortal.MyControls.CustomCachedImage).GetImageAsPngAsync(0, 0);
                    await DependencyService.Get<ISaveAndLoad>().SaveDocument(report, bytes);
                }
            }
            catch
            {

            }

        }
    }
}
