// Stand-in for the Android host's platform services (what MainActivity hands to the app): the database path,
// the file service and the media picker, all on a data folder of this machine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using LUMISOFT.MyWellnessPortal;
using Prisalin.WellnessPortal.MyInterfaces;

namespace Prisalin.Host
{
    public class DataBaseAccess : IDataBaseAccess
    {
        public static string DataFolder { get; set; } = Path.Combine(Path.GetTempPath(), "PrisalinWellnessPortal");

        public string DatabasePath()
        {
            Directory.CreateDirectory(DataFolder);
            return Path.Combine(DataFolder, "MyWellness.db");
        }
    }

    public class SaveAndLoad : ISaveAndLoad
    {
        static string Documents => Directory.CreateDirectory(Path.Combine(DataBaseAccess.DataFolder, "Documents")).FullName;

        public Task<byte[]> GetBinary(string path) => Task.FromResult(File.ReadAllBytes(path));

        public Task<string> GetExtension(string path) => Task.FromResult(Path.GetExtension(path));

        public async Task<string> SavePDF(string fileName, string contentType, MemoryStream stream)
        {
            var path = Path.Combine(Documents, fileName);
            await File.WriteAllBytesAsync(path, stream.ToArray());
            return path;
        }

        public Task<string> LoadFile(DocumentsSchema document)
        {
            var path = Path.Combine(Documents, document.DocumentId + document.DocumentExtention);
            return Task.FromResult(File.Exists(path) ? path : "");
        }

        public async Task<string> SaveDocument(DocumentsSchema document, byte[] bytes)
        {
            var path = Path.Combine(Documents, document.DocumentId + document.DocumentExtention);
            await File.WriteAllBytesAsync(path, bytes);
            return path;
        }

        public async Task<string> SaveDocument(DocumentsSchema document, Stream stream)
        {
            var path = Path.Combine(Documents, document.DocumentId + document.DocumentExtention);
            using (var file = File.Create(path))
                await stream.CopyToAsync(file);
            return path;
        }
    }

    /// <summary>The device's gallery: the files the user names (command "files").</summary>
    public class MultiMediaPicker : IMultiMediaPickerService
    {
        public event EventHandler<GalleryFile> OnMediaPicked;
        public event EventHandler<IList<GalleryFile>> OnMediaPickedCompleted;

        /// <summary>The files the next pick returns.</summary>
        public List<string> NextFiles { get; } = new List<string>();

        public Task<IList<GalleryFile>> PickPhotosAsync() => Pick();
        public Task<IList<GalleryFile>> PickVideosAsync() => Pick();

        Task<IList<GalleryFile>> Pick()
        {
            var picked = new List<GalleryFile>();
            foreach (var path in NextFiles)
            {
                var file = new GalleryFile { Path = Path.GetFullPath(path) };
                picked.Add(file);
                OnMediaPicked?.Invoke(this, file);
            }
            NextFiles.Clear();
            OnMediaPickedCompleted?.Invoke(this, picked);
            return Task.FromResult<IList<GalleryFile>>(picked);
        }

        public void Clean() => NextFiles.Clear();
    }
}
