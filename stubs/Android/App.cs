// Stand-in for Android.App, Android.Content(.Res) and Android.Util of Xamarin.Android: the application context, colour
// state lists (nothing reads their colour) and the screen's display metrics (a 1080-pixel-wide phone), as values.
namespace Android.Content
{
    public class Context
    {
    }
}

namespace Android.App
{
    public class Application : global::Android.Content.Context
    {
        public static global::Android.Content.Context Context { get; } = new Application();
    }

    // imported with `using static`; nothing of it is used
    public class ActivityManager
    {
    }
}

namespace Android.Util
{
    public class DisplayMetrics
    {
        public int WidthPixels { get; } = 1080;
    }
}

namespace Android.Content.Res
{
    public class ColorStateList
    {
        ColorStateList() { }

        public static ColorStateList ValueOf(global::Android.Graphics.Color color) => new ColorStateList();
    }

    public class Resources
    {
        public static Resources System { get; } = new Resources();

        public global::Android.Util.DisplayMetrics DisplayMetrics { get; } = new global::Android.Util.DisplayMetrics();
    }
}
