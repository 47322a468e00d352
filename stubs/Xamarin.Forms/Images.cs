// Stand-in for the Xamarin.Forms image sources (ImageSource, FileImageSource, UriImageSource, StreamImageSource,
// FontImageSource): data only, nothing is loaded or drawn.
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    public abstract class ImageSource : Element
    {
        public static ImageSource FromStream(Func<Stream> stream) =>
            new StreamImageSource { Stream = token => Task.Run(stream, token) };

        /// <summary>XAML and string assignments: an absolute http(s) address is a UriImageSource, anything else a file name.</summary>
        public static ImageSource FromString(string source) =>
            Uri.TryCreate(source, UriKind.Absolute, out var uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
                ? new UriImageSource { Uri = uri }
                : (ImageSource)new FileImageSource { File = source };

        /// <summary>
        /// Only http and https addresses become a UriImageSource here, while Xamarin.Forms's string
        /// conversion turns any absolute address whose scheme is not file into one.
        /// </summary>
        public static implicit operator ImageSource(string source) => FromString(source);
    }

    public sealed class FileImageSource : ImageSource
    {
        public static readonly BindableProperty FileProperty = BindableProperty.Create(nameof(File), typeof(string), typeof(FileImageSource), null);

        public string File { get => (string)GetValue(FileProperty); set => SetValue(FileProperty, value); }

        public static implicit operator FileImageSource(string file) => new FileImageSource { File = file };
        public static implicit operator string(FileImageSource file) => file?.File;
    }

    public sealed class UriImageSource : ImageSource
    {
        public static readonly BindableProperty UriProperty = BindableProperty.Create(nameof(Uri), typeof(Uri), typeof(UriImageSource), null);

        public Uri Uri { get => (Uri)GetValue(UriProperty); set => SetValue(UriProperty, value); }
    }

    public sealed class StreamImageSource : ImageSource
    {
        public static readonly BindableProperty StreamProperty = BindableProperty.Create(nameof(Stream), typeof(Func<CancellationToken, Task<Stream>>), typeof(StreamImageSource), null);

        public Func<CancellationToken, Task<Stream>> Stream
        {
            get => (Func<CancellationToken, Task<Stream>>)GetValue(StreamProperty);
            set => SetValue(StreamProperty, value);
        }
    }

    public class FontImageSource : ImageSource
    {
        public static readonly BindableProperty ColorProperty = BindableProperty.Create(nameof(Color), typeof(Color), typeof(FontImageSource), Color.Default);
        public static readonly BindableProperty GlyphProperty = BindableProperty.Create(nameof(Glyph), typeof(string), typeof(FontImageSource), null);
        public static readonly BindableProperty SizeProperty = BindableProperty.Create(nameof(Size), typeof(double), typeof(FontImageSource), 30d);

        public Color Color { get => (Color)GetValue(ColorProperty); set => SetValue(ColorProperty, value); }
        public string Glyph { get => (string)GetValue(GlyphProperty); set => SetValue(GlyphProperty, value); }
        public double Size { get => (double)GetValue(SizeProperty); set => SetValue(SizeProperty, value); }
    }
}
