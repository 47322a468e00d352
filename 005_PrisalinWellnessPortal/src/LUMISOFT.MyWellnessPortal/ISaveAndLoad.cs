using System.IO;
using System.Threading.Tasks;

namespace LUMISOFT.MyWellnessPortal
{
    /// <summary>
    /// The platform's file service (DependencyService): reads and writes the app's documents on the device.
    /// </summary>
    public interface ISaveAndLoad
    {
        Task<byte[]> GetBinary(string path);
        Task<string> GetExtension(string path);
        Task<string> SavePDF(string fileName, string contentType, MemoryStream stream);
        Task<string> LoadFile(DocumentsSchema document);
        Task<string> SaveDocument(DocumentsSchema document, byte[] bytes);
        Task<string> SaveDocument(DocumentsSchema document, Stream stream);
    }
}
