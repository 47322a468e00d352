// Stand-in for Android.Graphics(.Drawables), Android.Media, Android.Net and Android.Text of Xamarin.Android: colours,
// bitmaps and drawables as empty values (nothing reads a colour or a colour filter); MediaMetadataRetriever gives a blank
// frame (no decoder); Uri keeps its text; Html.FromHtml gives the text without its tags.
using System.IO;
using System.Net;
using System.Text.RegularExpressions;

namespace Android.Graphics
{
    public struct Color
    {
        public static Color White => new Color();
    }

    public class ColorFilter
    {
    }

    public class Bitmap
    {
        public sealed class CompressFormat
        {
            CompressFormat() { }
            public static CompressFormat Png { get; } = new CompressFormat();
        }

        /// <summary>A blank frame: a one-pixel black PNG is written.</summary>
        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            var png = System.Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAAAAAA6fptVAAAACklEQVR4nGNgAAAAAgABSK+kcQAAAABJRU5ErkJggg==");
            stream.Write(png, 0, png.Length);
            return true;
        }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable
    {
        public void SetColorFilter(global::Android.Graphics.ColorFilter colorFilter) { }
    }
}

namespace Android.Media
{
    public class MediaMetadataRetriever
    {
        public void SetDataSource(string path) { }

        /// <summary>No video decoder here: a blank frame, as a device always gives one.</summary>
        public global::Android.Graphics.Bitmap GetFrameAtTime(long timeUs) => new global::Android.Graphics.Bitmap();
    }
}

namespace Android.Net
{
    public class Uri
    {
        readonly string text;

        Uri(string text) { this.text = text; }

        public static Uri Parse(string uriString) => new Uri(uriString);

        public override string ToString() => text;
    }
}

namespace Android.Text
{
    public interface ISpanned
    {
    }

    public static class Html
    {
        sealed class Spanned : ISpanned
        {
            readonly string text;
            public Spanned(string text) { this.text = text; }
            public override string ToString() => text;
        }

        /// <summary>The text of the HTML: line and paragraph breaks kept, tags dropped, entities decoded.</summary>
        public static ISpanned FromHtml(string source)
        {
            var text = Regex.Replace(source ?? "", @"<br\s*/?>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"</p\s*>", "\n\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"<[^>]*>", "");
            return new Spanned(WebUtility.HtmlDecode(text));
        }
    }
}
