/*
 * Xamarin.Forms page that holds a document category ID and file path; once its cached image
 * finishes loading, a handler re-encodes that image as PNG bytes.
 */
using FFImageLoading.Forms;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LUMISOFT.MyWellnessPortal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UploadDocument : ContentPage
    {
        public int DocumentCatID { get; set; }
        public string FilePath { get; set; }
        void UpdateForNewUpload()
        {
        }
        public UploadDocument(string DocumentTypeID)
        {
            InitializeComponent();       
        }

        /// <summary>
        /// Runs only after a successful load, so the image has data to encode.
        /// </summary>
        private async void DocumentImage_Success(object sender, CachedImageEvents.SuccessEventArgs e)
        {
            var Bytes = await DocumentImage.GetImageAsPngAsync();
        }
    }
}
