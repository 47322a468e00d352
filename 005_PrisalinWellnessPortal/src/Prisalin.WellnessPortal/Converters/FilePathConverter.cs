using System;
using System.Globalization;
using System.IO;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.Converters
{
    /// <summary>
    /// Thumbnail of a report (DocumentsSchema): the local copy at Path when it exists, otherwise the
    /// document from the server (DocumentsSchemas/GetDocument, FolderID = DocumentId, as MyReportTiles downloads it).
    /// </summary>
    public class FilePathConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var document = value as LUMISOFT.MyWellnessPortal.DocumentsSchema;
            if (document == null)
            {
                return null;
            }

            // The local copy is used when the file still exists; otherwise the image is
            // downloaded.
            if (!string.IsNullOrWhiteSpace(document.Path) && File.Exists(document.Path))
            {
                return new FileImageSource { File = document.Path };
            }

            // DocumentID takes the category id (DocumentCatId). new Uri throws UriFormatException
            // when WebURI is not an absolute URI.
            var uri = string.Format("{0}/api/DocumentsSchemas/GetDocument?PatientID={1}&DocumentID={2}&FolderID={3}", LUMISOFT.MyWellnessPortal.MyWellness.WebURI, document.PatientDemographicsId, document.DocumentCatId, document.DocumentId);
            return new UriImageSource { Uri = new Uri(uri) };
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
