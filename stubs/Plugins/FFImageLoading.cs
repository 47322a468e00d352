// Stand-in for FFImageLoading (.Forms, .Transformations): CachedImage, a view whose image bytes are read from its Source
// (file, stream or http address) and kept in a shared cache when the host loads it (LoadAsync: IsLoading meanwhile, raises DownloadProgress
// and Success), and the transformations as plain data. Nothing is decoded or drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using FFImageLoading.Args;
using FFImageLoading.Cache;
using FFImageLoading.Work;
using Xamarin.Forms;

namespace FFImageLoading
{
    public struct DownloadProgress
    {
        public DownloadProgress(int current, int total)
        {
            Current = current;
            Total = total;
        }

        public readonly int Current;
        public readonly int Total;
    }
}

namespace FFImageLoading.Cache
{
    /// <summary>
    /// This enum has no Disk member, unlike the library's, so no value here names the disk cache
    /// alone.
    /// </summary>
    public enum CacheType { Memory, All, None }
}

namespace FFImageLoading.Work
{
    public class ImageInformation
    {
        public string CacheKey { get; set; }
    }

    public interface ITransformation
    {
        string Key { get; }
    }
}

namespace FFImageLoading.Args
{
    public class SuccessEventArgs : EventArgs
    {
        public SuccessEventArgs(ImageInformation imageInformation) { ImageInformation = imageInformation; }
        public ImageInformation ImageInformation { get; set; }
    }

    public class DownloadProgressEventArgs : EventArgs
    {
        public DownloadProgressEventArgs(DownloadProgress downloadProgress) { DownloadProgress = downloadProgress; }
        public DownloadProgress DownloadProgress { get; set; }
    }
}

namespace FFImageLoading.Forms
{
    public static class CachedImageEvents
    {
        public class SuccessEventArgs : Args.SuccessEventArgs
        {
            public SuccessEventArgs(ImageInformation imageInformation) : base(imageInformation) { }
        }

        public class DownloadProgressEventArgs : Args.DownloadProgressEventArgs
        {
            public DownloadProgressEventArgs(DownloadProgress downloadProgress) : base(downloadProgress) { }
        }
    }

    public class CachedImage : View
    {
        public static readonly BindableProperty SourceProperty = BindableProperty.Create(nameof(Source), typeof(ImageSource), typeof(CachedImage), null,
            propertyChanged: (b, o, n) => { ((CachedImage)b).OnChildRemoved((Element)o); ((CachedImage)b).OnChildAdded((Element)n); });
        public static readonly BindableProperty AspectProperty = BindableProperty.Create(nameof(Aspect), typeof(Aspect), typeof(CachedImage), Aspect.AspectFit);
        public static readonly BindableProperty LoadingPlaceholderProperty = BindableProperty.Create(nameof(LoadingPlaceholder), typeof(ImageSource), typeof(CachedImage), null);
        public static readonly BindableProperty CacheTypeProperty = BindableProperty.Create(nameof(CacheType), typeof(CacheType?), typeof(CachedImage), null);
        public static readonly BindableProperty CacheDurationProperty = BindableProperty.Create(nameof(CacheDuration), typeof(TimeSpan?), typeof(CachedImage), null);
        public static readonly BindableProperty DownsampleHeightProperty = BindableProperty.Create(nameof(DownsampleHeight), typeof(double), typeof(CachedImage), 0d);
        public static readonly BindableProperty DownsampleWidthProperty = BindableProperty.Create(nameof(DownsampleWidth), typeof(double), typeof(CachedImage), 0d);
        public static readonly BindableProperty DownsampleToViewSizeProperty = BindableProperty.Create(nameof(DownsampleToViewSize), typeof(bool), typeof(CachedImage), false);
        public static readonly BindableProperty FadeAnimationEnabledProperty = BindableProperty.Create(nameof(FadeAnimationEnabled), typeof(bool), typeof(CachedImage), true);
        public static readonly BindableProperty RetryCountProperty = BindableProperty.Create(nameof(RetryCount), typeof(int), typeof(CachedImage), 3);
        public static readonly BindableProperty TransformationsProperty = BindableProperty.Create(nameof(Transformations), typeof(List<ITransformation>), typeof(CachedImage), null,
            defaultValueCreator: b => new List<ITransformation>());
        static readonly BindablePropertyKey IsLoadingPropertyKey = BindableProperty.CreateReadOnly(nameof(IsLoading), typeof(bool), typeof(CachedImage), false);
        public static readonly BindableProperty IsLoadingProperty = IsLoadingPropertyKey.BindableProperty;

        public ImageSource Source { get => (ImageSource)GetValue(SourceProperty); set => SetValue(SourceProperty, value); }
        public Aspect Aspect { get => (Aspect)GetValue(AspectProperty); set => SetValue(AspectProperty, value); }
        public ImageSource LoadingPlaceholder { get => (ImageSource)GetValue(LoadingPlaceholderProperty); set => SetValue(LoadingPlaceholderProperty, value); }
        public CacheType? CacheType { get => (CacheType?)GetValue(CacheTypeProperty); set => SetValue(CacheTypeProperty, value); }
        public TimeSpan? CacheDuration { get => (TimeSpan?)GetValue(CacheDurationProperty); set => SetValue(CacheDurationProperty, value); }
        public double DownsampleHeight { get => (double)GetValue(DownsampleHeightProperty); set => SetValue(DownsampleHeightProperty, value); }
        public double DownsampleWidth { get => (double)GetValue(DownsampleWidthProperty); set => SetValue(DownsampleWidthProperty, value); }
        public bool DownsampleToViewSize { get => (bool)GetValue(DownsampleToViewSizeProperty); set => SetValue(DownsampleToViewSizeProperty, value); }
        public bool FadeAnimationEnabled { get => (bool)GetValue(FadeAnimationEnabledProperty); set => SetValue(FadeAnimationEnabledProperty, value); }
        public int RetryCount { get => (int)GetValue(RetryCountProperty); set => SetValue(RetryCountProperty, value); }
        public List<ITransformation> Transformations { get => (List<ITransformation>)GetValue(TransformationsProperty); set => SetValue(TransformationsProperty, value); }
        /// <summary>True while LoadAsync reads the image; false before a load begins and once it ends.</summary>
        public bool IsLoading { get => (bool)GetValue(IsLoadingProperty); private set => SetValue(IsLoadingPropertyKey, value); }

        public event EventHandler<CachedImageEvents.SuccessEventArgs> Success;
        public event EventHandler<CachedImageEvents.DownloadProgressEventArgs> DownloadProgress;

        public override IEnumerable<Element> LogicalChildren =>
            Source == null ? base.LogicalChildren : System.Linq.Enumerable.Concat(base.LogicalChildren, new Element[] { Source });

        // the image cache shared by every CachedImage, by key (file name or address)
        static readonly Dictionary<string, byte[]> cache = new Dictionary<string, byte[]>();
        static readonly HttpClient http = new HttpClient();

        byte[] loaded;

        /// <summary>The cache key of a source: the file name or the address; null for a stream (not cached).</summary>
        static string KeyOf(ImageSource source) =>
            source is FileImageSource file ? file.File : source is UriImageSource uri ? uri.Uri?.ToString() : null;

        /// <summary>The host shows the image: reads the Source's bytes (from the cache, a file, a stream or an http(s)
        /// address), raises DownloadProgress and Success, and returns whether there was an image; IsLoading is true meanwhile.</summary>
        public async Task<bool> LoadAsync()
        {
            IsLoading = true;
            try { return await Load(); }
            finally { IsLoading = false; }
        }

        async Task<bool> Load()
        {
            // Load reads only Source. Aspect, LoadingPlaceholder, CacheType, CacheDuration, the
            // Downsample settings, FadeAnimationEnabled and Transformations are stored but change
            // nothing, whereas the library applies them to what it loads and shows.
            var source = Source;
            var key = KeyOf(source);
            byte[] bytes = null;
            lock (cache)
                if (key != null) cache.TryGetValue(key, out bytes);
            if (bytes == null)
            {
                switch (source)
                {
                    case FileImageSource file when File.Exists(file.File):
                        bytes = File.ReadAllBytes(file.File);
                        break;
                    case StreamImageSource stream when stream.Stream != null:
                        using (var s = await stream.Stream(CancellationToken.None))
                        using (var copy = new MemoryStream())
                        {
                            if (s == null) break;
                            await s.CopyToAsync(copy);
                            bytes = copy.ToArray();
                        }
                        break;
                    case UriImageSource uri when uri.Uri != null:
                        // There is one try only: RetryCount is not read, and an HTTP failure just
                        // makes the load return false, where the library retries up to RetryCount
                        // times and raises its Error event.
                        try { bytes = await http.GetByteArrayAsync(uri.Uri); }
                        catch (HttpRequestException) { bytes = null; }
                        break;
                }
                if (bytes == null)
                    return false;
                if (key != null)
                    lock (cache) cache[key] = bytes;
                // This is raised once, with Current equal to Total, after any uncached read, a
                // file or stream included; the library reports progress in steps as an address
                // downloads.
                DownloadProgress?.Invoke(this, new CachedImageEvents.DownloadProgressEventArgs(new DownloadProgress(bytes.Length, bytes.Length)));
            }
            loaded = bytes;
            Success?.Invoke(this, new CachedImageEvents.SuccessEventArgs(new ImageInformation { CacheKey = key }));
            return true;
        }

        /// <summary>The image's bytes as loaded (the stand-in does not re-encode them); empty when there is no image.</summary>
        public async Task<byte[]> GetImageAsPngAsync(int desiredWidth = 0, int desiredHeight = 0)
        {
            if (loaded == null)
                await LoadAsync();
            // The desired width and height go unused, so the bytes come back at their stored size,
            // where the library scales the PNG to them.
            return loaded ?? new byte[0];
        }

        /// <summary>Forgets the loaded image: the next load (LoadAsync, GetImageAsPngAsync) loads it again.</summary>
        public void ReloadImage() => loaded = null;

        /// <summary>
        /// removeSimilar is ignored, and Memory and All act alike on the one shared dictionary,
        /// where the library keeps separate memory and disk caches.
        /// </summary>
        public static Task InvalidateCache(string key, CacheType cacheType, bool removeSimilar = false)
        {
            if (key != null && cacheType != FFImageLoading.Cache.CacheType.None)
                lock (cache) cache.Remove(key);
            return Task.CompletedTask;
        }
    }
}

namespace FFImageLoading.Transformations
{
    public class CircleTransformation : ITransformation
    {
        public double BorderSize { get; set; }
        public string BorderHexColor { get; set; }
        public string Key => $"CircleTransformation,borderSize={BorderSize},borderHexColor={BorderHexColor}";
    }

    public class RoundedTransformation : ITransformation
    {
        public double Radius { get; set; } = 30;
        public double BorderSize { get; set; }
        public string BorderHexColor { get; set; }
        public string Key => $"RoundedTransformation,radius={Radius},borderSize={BorderSize},borderHexColor={BorderHexColor}";
    }
}
