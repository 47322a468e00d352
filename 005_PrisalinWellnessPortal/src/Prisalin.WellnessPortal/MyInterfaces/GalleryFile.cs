using MvvmHelpers;

namespace Prisalin.WellnessPortal.MyInterfaces
{
    /// <summary>
    /// A picture or video the platform's picker returned: its file and, once read, its bytes.
    /// </summary>
    public class GalleryFile : ObservableObject
    {
        string _Path;
        bool _IsSelected, _IsVisible;

        public string Path { get => _Path; set => SetProperty(ref _Path, value); }
        /// <summary>
        /// ImageBytes raises no change notification, unlike the other properties.
        /// </summary>
        public byte[] ImageBytes { get; set; }
        public bool IsSelected { get => _IsSelected; set => SetProperty(ref _IsSelected, value); }
        public bool IsVisible { get => _IsVisible; set => SetProperty(ref _IsVisible, value); }
    }
}
