// Stand-in for Xam.Plugin.Media (Plugin.Media): camera and gallery. There is no camera or gallery: the host says what is
// available and which file the user takes or picks next (MediaHost); a take or pick with no file set is a cancel (null).
using System;
using System.Collections.Generic;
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
        readonly Func<Stream> streamGetter;
        bool disposed;

        public MediaFile(string path, Func<Stream> streamGetter)
        {
            Path = path;
            this.streamGetter = streamGetter;
        }

        public string Path { get; }

        public Stream GetStream()
        {
            if (disposed)
                throw new ObjectDisposedException(nameof(MediaFile));
            return streamGetter();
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
            public bool IsCameraAvailable => MediaHost.IsCameraAvailable;
            public bool IsTakePhotoSupported => MediaHost.IsCameraAvailable;
            public bool IsPickPhotoSupported => MediaHost.IsGalleryAvailable;
            public bool IsPickVideoSupported => MediaHost.IsGalleryAvailable;

            public Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null, CancellationToken token = default) => Next("pick photo", MediaHost.IsGalleryAvailable);
            public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options, CancellationToken token = default) => Next("take photo", MediaHost.IsCameraAvailable);
            public Task<MediaFile> PickVideoAsync(CancellationToken token = default) => Next("pick video", MediaHost.IsGalleryAvailable);
            public Task<MediaFile> TakeVideoAsync(StoreVideoOptions options, CancellationToken token = default) => Next("take video", MediaHost.IsCameraAvailable);

            static Task<MediaFile> Next(string request, bool supported)
            {
                if (!supported)
                    throw new NotSupportedException(request + ": not available on this device");
                lock (MediaHost.Requests) MediaHost.Requests.Add(request);
                var path = MediaHost.NextFilePath;
                var stream = MediaHost.NextFileStream;
                MediaHost.NextFilePath = null;
                MediaHost.NextFileStream = null;
                if (path == null)
                    return Task.FromResult<MediaFile>(null);
                return Task.FromResult(new MediaFile(path, stream ?? (() => File.OpenRead(path))));
            }
        }
    }

    /// <summary>The host's side: the device's camera and gallery, the file the user takes or picks next, and what the app asked.</summary>
    public static class MediaHost
    {
        public static bool IsCameraAvailable { get; set; } = true;
        public static bool IsGalleryAvailable { get; set; } = true;

        /// <summary>The file the next take or pick returns (used once); null: the user cancels.</summary>
        public static string NextFilePath { get; set; }

        /// <summary>The stream of that file, when it is not read from NextFilePath.</summary>
        public static Func<Stream> NextFileStream { get; set; }

        /// <summary>What the app asked for: "take photo", "pick photo", "take video", "pick video".</summary>
        public static List<string> Requests { get; } = new List<string>();
    }
}
