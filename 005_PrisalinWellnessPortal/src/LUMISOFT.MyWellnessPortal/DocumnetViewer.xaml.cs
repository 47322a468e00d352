/*
 * Shows one document on a page, either as an image or, for video extensions, as a WebView that
 * points at a local file; a separate constructor shows a full-screen chat image instead. The
 * constructors decide what fills the page and build the toolbar. For documents, once the image has
 * loaded, the success handler writes a PNG copy into the cache directory and stores its path in
 * Localpath, which the phone share button needs. LoadDoc reads the path and ActiveDocumentsSchema
 * properties rather than parameters, so both must be set before it is called.
 */
using LUMISOFT.MyWellnessPortal.My_Interfaces;
using System;
using System.IO;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LUMISOFT.MyWellnessPortal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DocumnetViewer : ContentPage
    {
        public DocumentsSchema ActiveDocumentsSchema { get; set; }
        public string path { get; set; }
        public string Localpath { get; set; }

        /// <summary>
        /// Runs after the cached image has finished loading. It re-encodes the displayed image as
        /// PNG and saves it under the document id plus the stored extension, so id 42 with ".pdf"
        /// becomes "42.pdf" in the cache directory.
        /// </summary>
        private async void DocumentImage_Success(object sender, FFImageLoading.Forms.CachedImageEvents.SuccessEventArgs e)
        {
            // Without a schema there is no id to build a file name, so nothing is written and
            // Localpath stays empty.
            if (ActiveDocumentsSchema != null)
            {
                byte[] checkIfDocumentStatusIsNull;

                checkIfDocumentStatusIsNull = await DocumentImage.GetImageAsPngAsync();

                Localpath = Path.Combine(FileSystem.CacheDirectory, ActiveDocumentsSchema.DocumentId.ToString() + ActiveDocumentsSchema.DocumentExtention);
                // WriteAllBytes overwrites any file with the same name, so reopening a document
                // replaces its earlier cached copy.
                File.WriteAllBytes(Localpath, checkIfDocumentStatusIsNull);
            }

        }
        public DocumnetViewer(string path, DocumentsSchema doc)
        {
            InitializeComponent();
            BindingContext = doc;
            Title = doc.DocumentName;
            ActiveDocumentsSchema = doc;
            var CloseCommand = new ToolbarItem
            {
                Text = "Close",
            };
            CloseCommand.Command = new Command(async () =>
            {
                await Application.Current.MainPage.Navigation.PopAsync();
            });

            var closebtn = CloseCommand;
            // The share button is added only on phones, and it shares the cached copy rather than
            // the path argument.
            if (Device.Idiom == TargetIdiom.Phone)
            {
                var editcommand = new ToolbarItem
                {
                    Icon = "ShareAsset",
                };
                editcommand.Command = new Command(async () =>
                {
                    // Localpath stays empty until the load handler has written the file, so
                    // tapping share does nothing before then. This also holds for videos, because
                    // DocumentImage never gets a source in that case.
                    if (string.IsNullOrEmpty(Localpath))
                    {
                        return;
                    }
                    await Share.RequestAsync(new ShareFileRequest
                    {
                        Title = Title,
                        File = new ShareFile(Localpath)
                    });
                });

                var share = editcommand;
                ToolbarItems.Add(share);
            }
            ToolbarItems.Add(closebtn);

            // A null extension returns before any content source is set, which leaves only the
            // toolbar on the page.
            if (doc.DocumentExtention == null)
            {
                return;
            }

            // Contains is a case-sensitive substring match: ".mp4" and ".MOV" take this branch,
            // while ".mov" or ".MP4" are shown as images.
            if (doc.DocumentExtention.Contains("mp4") || doc.DocumentExtention.Contains("MOV"))
            {
                var webvidview = new WebView();
                webvidview.Source = "file://" + path;
                // Clearing the grid removes DocumentImage from the layout so the web view takes
                // its place.
                DocumentReportGrid.Children.Clear();
                DocumentReportGrid.Children.Add(webvidview);
            }
            else
            {
                DocumentImage.Source = path;
            }

        }
        public DocumnetViewer()
        {
            InitializeComponent();

        }

        /// <summary>
        /// Repeats the choice between video and image for a page that was built without a document.
        /// ActiveDocumentsSchema is dereferenced, so it must not be null.
        /// </summary>
        public void LoadDoc()
        {
            var sharecommand = new ToolbarItem
            {
                Icon = "ShareAsset",
            };
            sharecommand.Command = new Command(() =>
            {
                // On Android the path is shared with a file name; on other platforms Comments is
                // also passed as text.
                if (Device.RuntimePlatform == "Android")
                {
                    DependencyService.Get<IShare>().ShareAsync(path, ActiveDocumentsSchema.DocumentId.ToString() + ActiveDocumentsSchema.DocumentExtention);
                }
                else
                {
                    DependencyService.Get<IShare>().ShareImageAsyc(path, ActiveDocumentsSchema.Comments, ActiveDocumentsSchema.DocumentId.ToString() + ActiveDocumentsSchema.DocumentExtention);
                }
            });

            var share = sharecommand;
            if (ActiveDocumentsSchema.DocumentExtention != null && (ActiveDocumentsSchema.DocumentExtention.Contains("mp4") || ActiveDocumentsSchema.DocumentExtention.Contains("MOV")))
            {
                var webvidview = new WebView();
                webvidview.Source = "file://" + path;
                DocumentReportGrid.Children.Clear();
                DocumentReportGrid.Children.Add(webvidview);
            }
            else
            {
                DocumentImage.Source = path;
            }
        }
        /// <summary>
        /// BindingContext receives ActiveDocumentsSchema, which is still null at this point. As a
        /// result, the load handler writes no cache file for pages built this way.
        /// </summary>
        public DocumnetViewer(string path)
        {
            InitializeComponent();
            BindingContext = ActiveDocumentsSchema;
            var CloseCommand = new ToolbarItem
            {
                Text = "Close",
            };
            CloseCommand.Command = new Command(async () =>
            {
                await Application.Current.MainPage.Navigation.PopAsync();
            });

            var closebtn = CloseCommand;
            DocumentImage.Source = path;
            ToolbarItems.Add(closebtn);
        }

        /// <summary>
        /// Hides the document grid, shows the chat grid and binds the page to the message.
        /// </summary>
        public DocumnetViewer(ImageSource path, TeleMessenger teleMessenger)
        {
            InitializeComponent();
            ChatImageDocumentReportGrid.IsVisible = true;
            DocumentReportGrid.IsVisible = false;
            BindingContext = teleMessenger;
            BackgroundColor = Color.Black;
            var CloseCommand = new ToolbarItem
            {
                Text = "Close",
            };
            CloseCommand.Command = new Command(async () =>
            {
                await Application.Current.MainPage.Navigation.PopAsync();
            });

            var closebtn = CloseCommand;
            ChatImage.Source = path;
            ToolbarItems.Add(closebtn);
        }

        public DocumnetViewer(Stream stream)
        {
            InitializeComponent();
            // The lambda captures the stream, so the stream must stay open until the image has
            // been read. This page gets no toolbar items.
            DocumentImage.Source = ImageSource.FromStream(() => stream);
        }
    }
}
