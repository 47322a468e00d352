/*
 * Runs image and video selection for documents through a platform IMultiMediaPickerService. Each
 * select command first confirms storage permission, puts an empty Media collection in place, then
 * asks the service to open its picker. Picked items do not come back from that call; they arrive
 * one at a time through the service's OnMediaPicked event. The handler, attached in the
 * constructor, moves to the main thread, loads the file's bytes, appends the item to Media and
 * refreshes the count text here and on the shared MyWellness.VMMultImagePickerStatic instance.
 */
using Prisalin.WellnessPortal.MyInterfaces;
using LUMISOFT.MyWellnessPortal;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.MyViewModels
{
    /// <summary>
    /// Pick Images or Videos
    /// </summary>
    /// <example>
    /// <code>
    ///         ImagePicker = DependencyService.Get<IMultiMediaPickerService>();
    ///               public VMMultImagePicker ImagePicker { get; set; }
    ///         ImagePicker = new VMMultImagePicker(DependencyService.Get<IMultiMediaPickerService>());
    /// </code>
    /// </example>
    public class VMMultImagePicker : BaseShellItem
    {
        private ImageSource delete;
        private string headerInfo;
        private string titleInfo;
        private bool isVisible;
        private bool morethanOne;
        public byte[] FileBytes { get; set; }

        #region Public Properties
        private ObservableCollection<GalleryFile> _Media = new ObservableCollection<GalleryFile>();
        private DocumentsSchema _SelectedDocumentsSchema = new DocumentsSchema();
        /// <summary>
        /// This setter, like the ones for IsVisible, HeaderInfo and TitleInfo, skips the
        /// notification when the value is unchanged; Media and SelectedDocumentsSchema notify on
        /// every set.
        /// </summary>
        public bool MoreThanOne
        {
            get
            {
                return this.morethanOne;
            }
            set
            {
                if (this.morethanOne == value)
                    return;
                this.morethanOne = value;
                this.OnPropertyChanged("MoreThanOne");
            }


        }

        public bool IsVisible
        {
            get
            {
                return this.isVisible;
            }
            set
            {
                if (this.isVisible == value)
                    return;
                this.isVisible = value;
                this.OnPropertyChanged("IsVisible");
            }


        }
        public string HeaderInfo
        {
            get
            {
                return this.headerInfo;
            }
            set
            {
                if (this.headerInfo == value)
                    return;
                this.headerInfo = value;
                this.OnPropertyChanged("HeaderInfo");
            }


        }

        public string TitleInfo
        {
            get
            {
                return this.titleInfo;
            }
            set
            {
                if (this.titleInfo == value)
                    return;
                this.titleInfo = value;
                this.OnPropertyChanged("TitleInfo");
            }


        }

        /// <summary>
        /// Replacing the collection raises "Media" so bindings pick up the new instance; adding
        /// items later raises the collection's own change events.
        /// </summary>
        public ObservableCollection<GalleryFile> Media
        {
            get
            {
                return _Media;
            }
            set
            {
                _Media = value;
                OnPropertyChanged("Media");
            }
        }

        public ICommand SelectImagesCommand { get; set; }

        public ICommand SelectVideosCommand { get; set; }
        public DocumentsSchema SelectedDocumentsSchema
        {
            get
            {

                return _SelectedDocumentsSchema;
            }
            set
            {
                _SelectedDocumentsSchema = value;
                OnPropertyChanged("SelectedDocumentsSchema");
            }
        }
        #endregion


        private IMultiMediaPickerService _multiMediaPickerService;

        public event PropertyChangedEventHandler PropertyChanged;


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="multiMediaPickerService"></param>
        public VMMultImagePicker(IMultiMediaPickerService multiMediaPickerService)
        {
            _multiMediaPickerService = multiMediaPickerService;

            SelectImagesCommand = new Command(
                async (obj) =>
                {
                    // Nothing is reset or opened unless storage permission is granted.
                    if (await CheckPermissionsAsync())
                    {
                        // Clears the earlier selection state before the picker opens, so the new
                        // count starts from zero.
                        IsVisible = false;
                        HeaderInfo = string.Empty;
                        Media = new ObservableCollection<GalleryFile>();
                        await _multiMediaPickerService.PickPhotosAsync();
                    }
                });

            SelectVideosCommand = new Command(
                async (obj) =>
                {
                    if (await CheckPermissionsAsync())
                    {

                        // Unlike the image command, this one leaves IsVisible and HeaderInfo as
                        // they were.
                        Media = new ObservableCollection<GalleryFile>();
                        await _multiMediaPickerService.PickVideosAsync();
                    }
                });

            // The handler runs once for each picked file.
            _multiMediaPickerService.OnMediaPicked += (s, galleryImage) =>
            {
                // Media, MoreThanOne and HeaderInfo are bound to the UI, so they are changed on
                // the main thread.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    
                                    galleryImage.IsVisible = true;
                                    galleryImage.IsSelected = false;
                                    // Reads the whole file into memory before the item is added.
                                    galleryImage.ImageBytes = await GetBinary(galleryImage.Path);

                    var ext = await DependencyService.Get<ISaveAndLoad>().GetExtension(galleryImage.Path);
                    // Every case label falls through to default, so each extension, listed or not,
                    // reaches the same block.
                    switch (ext)
                    {
                        case ".JPG":
                            
                        case ".PNG":
                          
                        case ".jpg":
                            
                        case ".png":

                        default:
                           
                           


                            try
                            {
                                // Media can be null if a caller assigned null through the public
                                // setter.
                                if (Media == null)
                                    Media = new ObservableCollection<GalleryFile>();

                                Media.Add(galleryImage);
                                MoreThanOne = Media.Count > 1;
                                // The shared instance gets "N Document(s) Selected" and this one
                                // gets "1 Document" or "N Documents"; example: a third item gives
                                // "3  Document(s) Selected" and "3 Documents".
                                MyWellness.VMMultImagePickerStatic.HeaderInfo = Media.Count == 1 ? Media.Count.ToString() + " Document(s) Selected" : Media.Count.ToString() + "  Document(s) Selected";
                                HeaderInfo = Media.Count == 1 ? Media.Count.ToString() + " Document" : Media.Count.ToString() + " Documents";
                            }
                            catch (Exception ex)
                            {
                                ;
                            }
                            break;


                    }



                });
            };




        }
        /// <summary>
        /// Reads the file on a thread-pool thread so the calling main thread stays free; awaiting
        /// the task rethrows any read failure.
        /// </summary>
        private async Task<byte[]> GetBinary(string path)
        {

            byte[] bytes = null;
            await Task.Run(() =>
            {
                bytes = System.IO.File.ReadAllBytes(path);
            });
            return bytes;

        }
        /// <summary>
        /// Returns true only when Storage permission ends up Granted, asking the user for it if
        /// needed.
        /// </summary>
        [Obsolete]
        #region Checking Permissions
        private async Task<bool> CheckPermissionsAsync()
        {
            bool retVal = false;
            try
            {
                var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Storage);
                if (status != PermissionStatus.Granted)
                {
                    // The explanation alert is shown only when the platform says a rationale
                    // should be shown, and always before the request.
                    if (await CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(Permission.Storage))
                    {


                        await Application.Current.MainPage.DisplayAlert("Alert", "Need Storage permission to access to your photos.", "Ok");
                    }

                    var results = await CrossPermissions.Current.RequestPermissionsAsync(Permission.Storage);
                    // The status from the request replaces the checked one, so the tests below
                    // judge the user's answer.
                    status = results[Permission.Storage];
                }

                if (status == PermissionStatus.Granted)
                {
                    retVal = true;
                }
                else if (status != PermissionStatus.Unknown)
                {
                    // Unknown returns false with no alert; any other status besides Granted shows
                    // this message.
                    await Application.Current.MainPage.DisplayAlert("Alert", "Permission Denied. Can not continue, try again.", "Ok");
                }
            }
            catch (System.Exception ex)
            {
                // Any failure during the check or request is logged and shown as an error, and
                // false is returned.
                System.Console.WriteLine(ex);
                await Application.Current.MainPage.DisplayAlert("Alert", "Error. Can not continue, try again.", "Ok");
            }

            return retVal;
        } 
        #endregion
    } 
}
