/*
 * Shows and replaces a patient's profile picture and exposes two-way bindable Weight, Height and
 * AutoSave values. The image can come from the selected patient's URL, from a built-in default
 * stream, or from the device camera through the Media plugin. The default and camera paths store
 * the raw image bytes on the shared static MyWellness.VMPatientStatic so that a later save can
 * send them. The camera path also calls SaveProfile itself when AutoSave is true.
 */
using LUMISOFT.MyWellnessPortal;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Prisalin.WellnessPortal.MyControls.Visual
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfileEditor : ContentView
    {
        public static readonly BindableProperty AutoSaveProperty = BindableProperty.Create(
            propertyName: "AutoSave",
            returnType: typeof(bool),
            declaringType: typeof(ProfileEditor),
            defaultValue: false,
            defaultBindingMode: BindingMode.TwoWay);

        public bool AutoSave
        {
            get { return (bool)GetValue(AutoSaveProperty); }
            set { SetValue(AutoSaveProperty, value); }
        }

        public static readonly BindableProperty WeightProperty = BindableProperty.Create(
            propertyName: "Weight",
            returnType: typeof(double),
            declaringType: typeof(ProfileEditor),
            defaultValue: 0.0,
            defaultBindingMode: BindingMode.TwoWay);

        public double Weight
        {
            get { return (double)GetValue(WeightProperty); }
            set { SetValue(WeightProperty, value); }
        }

        public static readonly BindableProperty HeightProperty = BindableProperty.Create(
            propertyName: "Height",
            returnType: typeof(double),
            declaringType: typeof(ProfileEditor),
            defaultValue: 0.0,
            defaultBindingMode: BindingMode.TwoWay);

        public double Height
        {
            get { return (double)GetValue(HeightProperty); }
            set { SetValue(HeightProperty, value); }
        }


        public void LoadProfileImage()
        {
            // This path leaves VMPatientStatic.ImageBytes unchanged; it only displays the remote
            // picture.
            PatientImage.Source = MyWellness.VMPatientStatic.SelectedPatient.PictureURL;
        }

        public void LoadDefault()
        {
            var stream = MyWellness.GetStreamProfileImage();
            // The stream is read into a byte array once, so the image source factory can hand out
            // a fresh MemoryStream each time it is invoked instead of rereading a consumed stream.
            var bytes = Prisalin.WellnessPortal.Extensions.Utilities.ReadFully(stream);
            MyWellness.VMPatientStatic.ImageBytes = bytes;
            PatientImage.Source = ImageSource.FromStream(() => new System.IO.MemoryStream(bytes));
        }

        async void OnGetPictureFromCamera(object sender, EventArgs args)
        {
            await OnGetCamera();
        }

        async Task OnGetCamera()
        {
            // The plugin must be initialized before the availability flags below can be read.
            await Plugin.Media.CrossMedia.Current.Initialize();

            if (!Plugin.Media.CrossMedia.Current.IsCameraAvailable || !Plugin.Media.CrossMedia.Current.IsTakePhotoSupported)
            {
                await Application.Current.MainPage.DisplayAlert("No Camera", ":( No camera available.", "OK");
                return;
            }

            var file = await Plugin.Media.CrossMedia.Current.TakePhotoAsync(new Plugin.Media.Abstractions.StoreCameraMediaOptions
            {
                Directory = "lwpprofile",
                Name = "patientimg.jpg",
                CustomPhotoSize = 75,
                CompressionQuality = 75,
            });

            // A null result means no photo was taken, and the current image and bytes are left as
            // they were.
            if (file == null)
                return;

            // The bytes are captured from disk before the preview is set, so ImageBytes matches
            // the photo being shown.
            MyWellness.VMPatientStatic.ImageBytes = System.IO.File.ReadAllBytes(file.Path);
            PatientImage.Source = ImageSource.FromStream(() =>
            {
                var stream = file.GetStream();
                return stream;
            });
            // With AutoSave off, the new bytes wait on VMPatientStatic until another part of the
            // app saves the profile.
            if (AutoSave)
                await MyWellness.VMPatientStatic.SaveProfile();
        }

        public ProfileEditor()
        {
            InitializeComponent();
        }
    }
}
