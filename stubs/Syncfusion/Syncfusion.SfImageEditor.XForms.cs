// Stand-in for Syncfusion's SfImageEditor (Syncfusion.SfImageEditor.XForms, paid, not served): keeps the image source
// and the toolbar items; Save does no image processing: it writes the source image to a new file in the cache folder
// and reports its Location with ImageSaved.
// Nothing is drawn and no toolbar item is tapped.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using Syncfusion.XForms.Core;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Syncfusion.SfImageEditor.XForms
{
    public class HeaderToolbarItem : BindableObject
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(HeaderToolbarItem), null);

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
    }

    public class ToolbarItemSelectedEventArgs : EventArgs
    {
        public HeaderToolbarItem ToolbarItem { get; }
    }

    public class ImageSavedEventArgs : EventArgs
    {
        public string Location { get; set; }
    }

    public class ToolbarSettings : BindableObject
    {
        public IList<HeaderToolbarItem> ToolbarItems { get; } = new ObservableCollection<HeaderToolbarItem>();

        public event EventHandler<ToolbarItemSelectedEventArgs> ToolbarItemSelected;
    }

    public class SfImageEditor : View
    {
        public static readonly BindableProperty SourceProperty = BindableProperty.Create(nameof(Source), typeof(ImageSource), typeof(SfImageEditor), null, propertyChanged: Owned.Changed);
        public static readonly BindableProperty EnableZoomingProperty = BindableProperty.Create(nameof(EnableZooming), typeof(bool), typeof(SfImageEditor), false);

        public ImageSource Source { get => (ImageSource)GetValue(SourceProperty); set => SetValue(SourceProperty, value); }
        public bool EnableZooming { get => (bool)GetValue(EnableZoomingProperty); set => SetValue(EnableZoomingProperty, value); }
        public ToolbarSettings ToolbarSettings { get; } = new ToolbarSettings();

        public event EventHandler<ImageSavedEventArgs> ImageSaved;

        /// <summary>Hides or shows toolbar items by name ("text,save"): no toolbar is shown here.</summary>
        public void SetToolbarItemVisibility(string names, bool visible) { }

        /// <summary>Saves the edited image: no editing is done here, so the source file is written unchanged to a new file.</summary>
        public void Save(string fileType, Size size)
        {
            // fileType and size are ignored here, while Syncfusion's Save uses them, so the copy
            // keeps the source's format. A Source that is not a FileImageSource throws on this
            // cast.
            var file = ((FileImageSource)Source).File;
            var location = Path.Combine(FileSystem.CacheDirectory, Guid.NewGuid() + Path.GetExtension(file));
            File.Copy(file, location);
            ImageSaved?.Invoke(this, new ImageSavedEventArgs { Location = location });
        }

        public override IEnumerable<Element> LogicalChildren => base.LogicalChildren.With(Source);
    }

    /// <summary>The editor's style dictionary the project merges into its resources: no keys are needed here.</summary>
    public class SfImageEditorStyles : ResourceDictionary { }
}
