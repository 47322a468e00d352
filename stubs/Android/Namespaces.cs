// Stand-in for the Xamarin.Android namespaces that shared files import without using anything from them (Android.OS,
// Android.Runtime, Android.Provider, Android.Hardware.Camera2, Android.Support.V4.*, Com.Google.Android.Material.Shape,
// Com.OneSignal, Java.IO, Java.Lang): one empty type each, so that the imports resolve.
namespace Android.OS { public sealed class Bundle { } }
namespace Android.Runtime { public static class JNIEnv { } }
namespace Android.Provider { public static class Settings { } }
namespace Android.Hardware.Camera2 { public sealed class CameraManager { } }
namespace Android.Support.V4.Content { public static class ContextCompat { } }
namespace Android.Support.V4.Graphics.Drawable { public static class DrawableCompat { } }
namespace Com.Google.Android.Material.Shape { public sealed class ShapeAppearanceModel { } }
namespace Com.OneSignal { public static class OneSignal { } }
namespace Java.IO { public interface ISerializable { } }
namespace Java.Lang { public static class JavaSystem { } }
