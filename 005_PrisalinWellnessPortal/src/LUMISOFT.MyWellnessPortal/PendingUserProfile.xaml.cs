/*
 * Collects the basic profile of a patient whose profile is still pending, through a Syncfusion
 * data form bound to the shared patient view model MyWellness.VMPatientStatic. The constructor
 * blanks that model's fields, builds the form items by hand and hooks up custom validation for
 * height and birth date. Saving validates the form, saves the profile through the view model,
 * clears the cached profile picture and pops the page. When the page disappears with IsComplete
 * set, the background service is started.
 */
using Plugin.Hud;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Syncfusion.XForms.DataForm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using System.Linq;
using Java.Lang;
using System.Threading.Tasks;

namespace LUMISOFT.MyWellnessPortal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PendingUserProfile : ContentPage
    {
        /// <summary>
        /// Read only in OnDisappearing; nothing on this page sets it, so it must be set from
        /// outside for the service to start.
        /// </summary>
        public bool IsComplete { get; set; }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Leaving the page without IsComplete set, for example by going back, does not start
            // the service.
            if (IsComplete)
            {
                MyWellness.StartBackgroundService();
            }
        }
        public PendingUserProfile()
        {
            InitializeComponent();
            // The page binds to the shared static view model, so the resets below change state
            // that other pages see too.
            BindingContext = MyWellness.VMPatientStatic;
            // Defaults the unit to "inch", which is one of the two choices in the Height Unit
            // dropdown, so the form does not open with an empty unit.
            MyWellness.VMPatientStatic.SelectedPatient.HeightUnit = "inch";
            // Clearing these fields makes the form open empty rather than showing values left over
            // in the shared patient.
            MyWellness.VMPatientStatic.SelectedPatient.FirstName = null;
            MyWellness.VMPatientStatic.SelectedPatient.LastName = null;
            MyWellness.VMPatientStatic.SelectedPatient.PatientFullName = null;
            MyWellness.VMPatientStatic.SelectedPatient.Height = null;
            MyWellness.VMPatientStatic.SelectedPatient.DOB = null;
            MyWellness.VMPatientStatic.SelectedPatient.Gender = null;
            ProfilePictureEditor.LoadDefault();
            ObservableCollection<DataFormItemBase> itemsCollection = new ObservableCollection<DataFormItemBase> {
                new DataFormTextItem() {
                    LabelText = "First Name", Name = "FirstName", Editor = "Text", TextInputLayoutSettings = new TextInputLayoutSettings(){ ReserveSpaceForAssistiveLabels =false, LeadingViewPosition= ViewPosition.Inside, LeadingView= new Label() { Text="\ue7ec", Style = (Style)(Application.Current.Resources[ "DataEntryFormStyle"]) }} },
                new DataFormTextItem() {
                    LabelText = "Last Name", Name = "LastName", Editor = "Text", TextInputLayoutSettings = new TextInputLayoutSettings(){ ReserveSpaceForAssistiveLabels =false, LeadingViewPosition= ViewPosition.Inside, LeadingView= new Label() { Text="\ue7ec", Style = (Style)(Application.Current.Resources[ "DataEntryFormStyle"]) }} },
                new DataFormDropDownItem() {
                    LabelText = "Gender", Name = "Gender", Editor = "DropDown",  ItemsSource= MyWellness.VMPatientStatic.GenderItems , TextInputLayoutSettings = new TextInputLayoutSettings(){ ReserveSpaceForAssistiveLabels =false, LeadingViewPosition= ViewPosition.Inside, LeadingView= new Label() { Text="\ue7ef", Style = (Style)(Application.Current.Resources[ "DataEntryFormStyle"]) }} },
                new DataFormTimeItem() {
                    LabelText = "Birth Date", Name = "DOB", Editor = "Date",  TextInputLayoutSettings = new TextInputLayoutSettings(){ ReserveSpaceForAssistiveLabels =false, LeadingViewPosition= ViewPosition.Inside, LeadingView= new Label() {Text="\ue793", Style = (Style)(Application.Current.Resources[ "DataEntryFormStyle"]) }}},
                new DataFormNumericItem() {  AllowNull = true, MaximumNumberDecimalDigits= 0, Name = "Height", Editor = "Numeric",  TextInputLayoutSettings = new TextInputLayoutSettings(){ ReserveSpaceForAssistiveLabels =false, LeadingViewPosition= ViewPosition.Inside, LeadingView= new Label() { Text="\ue7cd", Style = (Style)(Application.Current.Resources[ "DataEntryFormStyle"]) }}},
                new DataFormDropDownItem() { LabelText="Height Unit", Name = "HeightUnit", Editor = "DropDown",  ItemsSource=new List<string>(){"inch","cm"} , TextInputLayoutSettings = new TextInputLayoutSettings(){ ReserveSpaceForAssistiveLabels =false, LeadingViewPosition= ViewPosition.Inside, LeadingView= new Label() { Text="\ue7d9", Style = (Style)(Application.Current.Resources[ "DataEntryFormStyle"]) }} },

                };
            // With auto-generation off, only the six items listed above appear, in that order.
            dataForm.AutoGenerateItems = false;
            dataForm.Items = itemsCollection;
            // Validating fires for each property as the form validates, including inside
            // dataForm.Validate() in BtnSave_Clicked.
            dataForm.Validating += DataForm_Validating;

            // Dismisses any progress display that is still showing when the page opens.
            CrossHud.Current.Dismiss();
        }
        private void DataForm_Validating(object sender, ValidatingEventArgs e)
        {
            try
            {
                // An empty height is not checked here and stays valid, since the numeric item
                // allows null.
                if (e.PropertyName == "Height")
                {
                    if (e.Value != null)
                    {
                        var value = (double?)e.Value;
                        // A height of 0 or a negative value such as -5 fails. Any positive value
                        // such as 68 passes.
                        if (value <= 0)
                        {
                            e.IsValid = false;
                            e.ErrorMessage = "Height is required";
                        }
                        else
                        {
                            e.IsValid = true;
                            // A valid field gets a single space as its message, not null.
                            e.ErrorMessage = " ";
                        }
                    }
                }
                else if (e.PropertyName == "DOB")
                {
                    // A missing birth date fails, and any set date passes, with no range check.
                    if (e.Value == null)
                    {
                        e.IsValid = false;
                        e.ErrorMessage = "Birth Date is required";
                    }
                    else
                    {
                        e.IsValid = true;
                        e.ErrorMessage = " ";
                    }
                }
            }
            catch (System.Exception ex)
            {

            }
        }
        async void BtnSave_Clicked(System.Object sender, System.EventArgs e)
        {
            try
            {
                // Nothing is saved or navigated unless every field passes validation.
                if (dataForm.Validate())
                {
                    await MyWellness.VMPatientStatic.SaveProfile();
                    // The picture URL is evicted from all cache levels so the picture is loaded
                    // again rather than served from the cache.
                    await FFImageLoading.Forms.CachedImage.InvalidateCache(MyWellness.VMPatientStatic.SelectedPatient.PictureURL, FFImageLoading.Cache.CacheType.All, true);
                    await Navigation.PopAsync();
                }
            }
            catch (System.Exception ex)
            {
                // On any exception the progress display is dismissed and the page stays open, with
                // no message shown.
                CrossHud.Current.Dismiss();
            }
        }

        async Task OnPickPicture()
        {
            // Without photo picking support the user gets an alert and nothing is picked.
            if (!CrossMedia.Current.IsPickPhotoSupported)
            {
                Application.Current.MainPage.DisplayAlert("Photos Not Supported", ":( Permission not granted to photos.", "OK");
                return;
            }
            var file = await CrossMedia.Current.PickPhotoAsync(new PickMediaOptions
            {
                PhotoSize = PhotoSize.Medium,
            });

        }
    }
}
