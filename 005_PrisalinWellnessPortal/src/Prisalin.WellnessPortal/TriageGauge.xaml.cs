/*
 * Shows triage options for a numeric score. The constructor that takes a score reveals one group
 * of buttons for scores above 0 up to 45, above 45 up to 80, or 81 and above. It then stores the
 * score in the bindable UnitValue and binds the page to itself. The button handlers either push a
 * clinic finder page once a device position is available, show an instruction alert, or open a
 * store page on Android. A helper looks up nearby places from the current position. Every handler
 * swallows its exceptions.
 */
using Prisalin.WellnessPortal.MyControls.Visual;
using LUMISOFT.MyWellnessPortal;
using Plugin.Hud;
using Plugin.Hud.Abstractions;
using Syncfusion.XForms.Buttons;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Prisalin.WellnessPortal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TriageGauge : ContentPage
    {
        /// <summary>
        /// Two-way property defaulting to 0 with no change callback, so setting it later does not
        /// change which buttons are visible.
        /// </summary>
        public static readonly BindableProperty UnitValueProperty =
            BindableProperty.Create(nameof(UnitValue), typeof(double), typeof(TriageGauge), 0d, BindingMode.TwoWay, propertyChanged: null);

        public double UnitValue
        {
            get { return (double)GetValue(UnitValueProperty); }
            set { SetValue(UnitValueProperty, value); }
        }

        /// <summary>
        /// Leaves every button at its XAML visibility and UnitValue at 0.
        /// </summary>
        public TriageGauge()
        {
            InitializeComponent();
        }

       

        public TriageGauge(double unitValue)
        {
            InitializeComponent();

            // For example, 30 shows the two green options, 60 shows the four yellow ones and 90
            // shows the two red ones. A value of 0 or 80.5 matches no branch, so no group is
            // revealed.
            if (unitValue > 0 && unitValue <= 45)
            {
  
                this.BtnGreenPrisalinVirtualClinic.IsVisible = true;
                this.BtnVC247.IsVisible = true;

            }
            else if (unitValue > 45 && unitValue <= 80)
            {
                this.BtnYellowPrisalinVirtualClinic.IsVisible = true;
                this.BtnYelloPrisalinVirtualCare.IsVisible = true;
                this.BtnPrimaryCarePhysician.IsVisible = true;
                this.BtnYellowUCU.IsVisible = true;
            }
            else if (unitValue >= 81)
            {
                this.BtnRedUrgetCareUnit.IsVisible = true;
                this.BtnEmergencyRoom.IsVisible = true;
            }
            // Binding the page to itself lets XAML bindings read UnitValue.
            this.UnitValue = unitValue;
            this.BindingContext = this;
        }

        /// <summary>
        /// Reads the current position and builds a nearby-search URL from its latitude and
        /// longitude, with a fixed radius, type and keyword. It sends the request through the
        /// shared client without a base address and deserializes the response stream into a
        /// PharmacyLocation. It returns null when no position is found or any step throws,
        /// dismissing the HUD in those two paths.
        /// </summary>
        private async Task<MyModels.PharmacyLocation> Locations()
        {
            try
            {
              CrossHud.Current.Show();
              var data = await Extensions.CurrentLocation.GetCurrentPosition();
              
              if (data != null)
              {
                    string url = $"{MyWellness.GoogleMapsURI}/maps/api/place/nearbysearch/json?location={data.Latitude},{data.Longitude}&radius=61500&type=clinic&keyword=hospital&clinic&key={MyWellness.GoogleKey}";
                    var result = await MyWellness.apiClient.GetWithoutBaseAddressAsync(url);
                    var stream = await result.Content.ReadAsStreamAsync();

                    var location_data = Extensions.Utilities.DeserializeJsonFromStream<MyModels.PharmacyLocation>(stream);
                    return location_data;
                  
              }
              else
              {
                    CrossHud.Current.Dismiss();
                    return null;
              }
                    
            }
            catch
            {
                CrossHud.Current.Dismiss();
                return null;
            }
        }

        private async void OpenEmergencyRoom(object sender, EventArgs e)
        {
            try
            {
              
             // Navigates only when a position can be obtained; otherwise, or on any exception, the
             // tap does nothing.
             if(await Extensions.CurrentLocation.GetCurrentPosition() != null)
                {
                    
                   var page = new LocationFinder("Clinics/Hospitals", LocationSearchType.Clinics);
                   await Navigation.PushAsync(page);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Opens the same clinic and hospital finder as the emergency room button.
        /// </summary>
        private async void OpenUrgentCareUnit(object sender, EventArgs e)
        {
            try
            {
                if (await Extensions.CurrentLocation.GetCurrentPosition() != null)
                {
                    var page = new LocationFinder("Clinics/Hospitals", LocationSearchType.Clinics);
                    await Navigation.PushAsync(page);
                }
            }
            catch (Exception)
            {
            }
        }

        private async void OpenVirtualClinic(object sender, EventArgs e)
        {
            try
            {
              // Only shows directions as text; no page is opened.
              await DisplayAlert("Instructions", "Please goto dashboard-> My Care Team.", "OK");
            }
            catch
            {
            }
        }

        private async void OpenVirtualCare247(object sender, EventArgs e)
        {
            try
            {
                  // On platforms other than Android the tap has no effect.
                  if (DeviceInfo.Platform == DevicePlatform.Android)
                  {
                    await Browser.OpenAsync("https://play.google.com/store/apps/details?id=com.virtualcare247.www");
                  }
                
            }
            catch
            {

            }
        }

    }
}
