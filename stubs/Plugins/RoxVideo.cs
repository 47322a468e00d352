// Stand-in for Rox.Xamarin.Video: VideoView, a plain view holding its Source (a file path or address) and AutoPlay;
// no video is played.
using Xamarin.Forms;

namespace Rox
{
    public class VideoView : View
    {
        public static readonly BindableProperty SourceProperty = BindableProperty.Create(nameof(Source), typeof(string), typeof(VideoView), null);
        public static readonly BindableProperty AutoPlayProperty = BindableProperty.Create(nameof(AutoPlay), typeof(bool), typeof(VideoView), false);

        public string Source { get => (string)GetValue(SourceProperty); set => SetValue(SourceProperty, value); }
        public bool AutoPlay { get => (bool)GetValue(AutoPlayProperty); set => SetValue(AutoPlayProperty, value); }
    }
}

namespace Rox.Xamarin.Video.Portable
{
    // imported by App.xaml.cs; nothing of it is used
    public static class VideoPlatform { }
}
