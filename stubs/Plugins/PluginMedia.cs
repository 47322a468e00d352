// Stand-in for Xam.Plugin.Media (Plugin.Media): camera and gallery. There is no camera or gallery: both count as
// available, and the host says which file the user takes or picks next (MediaHost); a take or pick with no file set is a
// cancel (null).
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Plugin.Media.Abstractions
{
    public enum PhotoSize { Medium, Full }

    public enum VideoQuality { Medium, High }

    public class PickMediaOptions
    {
        public PhotoSize PhotoSize { get; set; } = PhotoSize.Full;
        public int CompressionQuality { get; set; } = 100;
        public bool RotateImage { get; set; } = true;
    }

    public class StoreMediaOptions
    {
        public string Directory { get; set; }
        public string Name { get; set; }
    }

    public class StoreCameraMediaOptions : StoreMediaOptions
    {
        public PhotoSize PhotoSize { get; set; } = PhotoSize.Full;
        public int CustomPhotoSize { get; set; } = 100;
        public int CompressionQuality { get; set; } = 100;
        public bool SaveToAlbum { get; set; }
    }

    public class StoreVideoOptions : StoreCameraMediaOptions
    {
        public VideoQuality Quality { get; set; } = VideoQuality.High;
    }

    public sealed class MediaFile : IDisposable
    {
        bool disposed;

        public MediaFile(string path) { Path = path; }

        public string Path { get; }

        public Stream GetStream()
        {
            if (disposed)
                throw new ObjectDisposedException(nameof(MediaFile));
            return File.OpenRead(Path);
        }

        public void Dispose() => disposed = true;
    }

    public interface IMedia
    {
        Task<bool> Initialize();
        bool IsCameraAvailable { get; }
        bool IsTakePhotoSupported { get; }
        bool IsPickPhotoSupported { get; }
        bool IsPickVideoSupported { get; }
        Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null, CancellationToken token = default);
        Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options, CancellationToken token = default);
        Task<MediaFile> PickVideoAsync(CancellationToken token = default);
        Task<MediaFile> TakeVideoAsync(StoreVideoOptions options, CancellationToken token = default);
    }
}

namespace Plugin.Media
{
    public static class CrossMedia
    {
        public static IMedia Current { get; } = new Media();

        sealed class Media : IMedia
        {
            public Task<bool> Initialize() => Task.FromResult(true);
            /// <summary>
            /// IsCameraAvailable and every Is…Supported flag are fixed at true in this stub, where
            /// the plugin reports what the device offers.
            /// </summary>
            public bool IsCameraAvailable => true;
            public bool IsTakePhotoSupported => true;
            public bool IsPickPhotoSupported => true;
            public bool IsPickVideoSupported => true;

            /// <summary>
            /// The options and the cancellation token are ignored here: nothing is resized,
            /// compressed, rotated, named or saved to an album, and the file at NextFilePath comes
            /// back as it is, where the plugin applies the options to the file it makes.
            /// </summary>
            public Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null, CancellationToken token = default) => Next();
            public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options, CancellationToken token = default) => Next();
            public Task<MediaFile> PickVideoAsync(CancellationToken token = default) => Next();
            public Task<MediaFile> TakeVideoAsync(StoreVideoOptions options, CancellationToken token = default) => Next();

            static Task<MediaFile> Next()
            {
                var path = MediaHost.NextFilePath;
                MediaHost.NextFilePath = null;
                if (path == null)
                    return Task.FromResult<MediaFile>(null);
                return Task.FromResult(new MediaFile(path));
            }
        }
    }

    /// <summary>The host's side: the file the user takes or picks next.</summary>
    public static class MediaHost
    {
        /// <summary>The file the next take or pick returns (used once); null: the user cancels.</summary>
        public static string NextFilePath { get; set; }
    }
}
