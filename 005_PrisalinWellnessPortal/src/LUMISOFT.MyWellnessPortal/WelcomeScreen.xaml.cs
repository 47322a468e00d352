/*
 * Shows a welcome page with the current date, time, a time-of-day greeting, the signed-in person's
 * name and local weather, and routes the login button according to the app mode. OnAppearing runs
 * a patient branch or a provider/NHC247 branch. Both read weather through the shared static
 * weather view model, using the device coordinates in MyWellness.MyLocation ahead of a stored
 * city. In VC247 mode OnLogin fills that same MyLocation before sending its MessagingCenter
 * signal. OnShare shares an invitation text, and SendDeviceDetails posts a device record for the
 * selected patient.
 */
using System;
using Xamarin.Forms;
using Xamarin.Essentials;
using LUMISOFT.MyWellnessPortal.MyViewModels;
using Prisalin.WellnessPortal.Extensions;
using Plugin.Hud;
using System.Threading.Tasks;
using PrisalinSoft.MyWellnessPortal.SharedPush;
using Newtonsoft.Json;
using System.Net.Http;

namespace LUMISOFT.MyWellnessPortal
{
    public partial class WelcomeScreen : ContentPage
    {
        /// <summary>
        /// One instance per page. Each SendDeviceDetails call overwrites its ExternalID before
        /// serializing it.
        /// </summary>
        UserDeviceDetail userDeviceDetail = new UserDeviceDetail();
        /// <summary>
        /// Opens the platform share sheet through Xamarin.Essentials, with the app name inserted
        /// into both the title and the message text.
        /// </summary>
        async void OnShare(object sender, EventArgs args)
		{
            await Share.RequestAsync(new ShareTextRequest
            {
                Title = MyWellness.AppName,
                Text = "Hi there! I am using this wonderfull app ("+MyWellness.AppName+") to join.\nPlease download and enjoy!\nIPhone user:https://apps.example/ios:\nAndroid user:https://apps.example/android"
            });
        }
        public WelcomeScreen()
        {
            InitializeComponent();
            // Set once at construction. The date, time, name and weather labels are refreshed in
            // OnAppearing each time the page is shown.
            LblAppName.Text="Welcome to " + MyWellness.AppName;

        }
		/// <summary>
		/// Runs on every appearance, so the weather is fetched again each time. Patient mode
		/// outside NHC247 takes the first branch; provider mode or NHC247 takes the second; any
		/// other combination fills no labels.
		/// </summary>
		protected override async void OnAppearing()
        {
            base.OnAppearing();
            // The hour (0–23) is read once, before any await, so the greeting reflects the moment
            // the page appeared rather than when the weather call finishes.
            var time = DateTime.Now.TimeOfDay.Hours;
            if (MyWellness.AppMode.AppType != AppModeType.NHC247 && MyWellness.ActiveUserMode == UserMode.Patient)
           {
                LblDate.Text=DateTime.Now.ToLongDateString();
                // The 12-hour format with a designator turns 14:05 into "02:05 PM".
                var greeting = $"{ DateTime.Now.ToString("hh:mm tt")}";
                LblTime.Text=greeting;
                LblName.Text= MyWellness.VMPatientStatic.SelectedPatient.FirstName +" "+ MyWellness.VMPatientStatic.SelectedPatient.LastName;
                try
                {

                    // Binds the page to the shared weather view model, whose Temp, Name and
                    // Condition are read into the labels after the fetch.
                    this.BindingContext = MyWellness.VMWeatherViewModelStatic;
                WeatherRoot weatherResponse = null;
                    var getCity = MyWellness.VMPatientStatic.SelectedPatient.City;

                    // Coordinates take precedence, and the patient's City is used only when no
                    // location is stored. If neither is available, weatherResponse stays null and
                    // the no-weather panel is shown.
                    if (MyWellness.MyLocation != null)
                    {
                        MyWellness.VMWeatherViewModelStatic.Location = MyWellness.MyLocation;
                        // The location is also stored on the view model before requesting weather
                        // in imperial units.
                        weatherResponse = await MyWellness.VMWeatherViewModelStatic.GetWeatherFromLocation(MyWellness.MyLocation.Latitude,MyWellness.MyLocation.Longitude, MyViewModels.Units.Imperial);
                    }
                    else if(!string.IsNullOrEmpty(getCity) && getCity != "" && getCity !=null)
                    {
                        weatherResponse = await MyWellness.VMWeatherViewModelStatic.GetWeather(getCity);
                    }
                    

                // A null response, whether from no location or no city, switches the visible panel
                // to the no-weather one.
                if (weatherResponse != null)
                {
                    ShowWeaather.IsVisible = true;
                    NoWeaather.IsVisible = false;
                    // Android loads a .webp icon and other platforms a .gif. For an icon code X
                    // the source is WebURI + "/Images/X.webp" on Android. Only the first Weather
                    // entry is used.
                    if (DeviceInfo.Platform == DevicePlatform.Android)
                    {
                        WeatherImage.Source = MyWellness.WebURI + "/Images/" + weatherResponse.Weather[0].Icon+".webp";
                    }else
                    {
                        WeatherImage.Source = MyWellness.WebURI + "/Images/" + weatherResponse.Weather[0].Icon + ".gif";
                    }
                    
                    // These texts come from the view model's properties, not from weatherResponse.
                    TempLbl.Text = MyWellness.VMWeatherViewModelStatic.Temp;
                    NameLbl.Text = MyWellness.VMWeatherViewModelStatic.Name;
                    ConditionLbl.Text = MyWellness.VMWeatherViewModelStatic.Condition;
                }else
                {
                        ShowWeaather.IsVisible = false;
                        NoWeaather.IsVisible = true;
                }
                // Greeting hours: 0–6 night, 7–11 morning, 12–18 afternoon, 19–23 evening. Hour 18
                // gives "Good Afternoon" and hour 6 gives "Good Night". The non-short-circuit &
                // makes no difference for these integer comparisons.
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (time >= 0 & time <= 6)
                    {
                        LblDayStatus.Text = "Good Night";
                    }
                    else if (time> 18 & time <= 23)
                    {
                        LblDayStatus.Text = "Good Evening";
                    }
                    else if (time > 6 & time < 12)
                    {
                            LblDayStatus.Text = "Good Morning";
                    }
                    else if (time >= 12 & time <= 18)
                    {
                            LblDayStatus.Text = "Good Afternoon";
                    }
                });
                }
                catch { }

            }
            else if (MyWellness.ActiveUserMode == UserMode.Provider || MyWellness.AppMode.AppType==AppModeType.NHC247)
            {
                // Mirrors the patient branch, but takes the name and the city from the selected
                // provider.
                LblDate.Text = DateTime.Now.ToLongDateString();
                var greeting = $"{ DateTime.Now.ToString("hh:mm tt")}";
                LblTime.Text = greeting;
                LblName.Text = MyWellness.VMProviderStatic.SelectedProvider.FirstName + " " + MyWellness.VMProviderStatic.SelectedProvider.LastName;
                try
                {

                    this.BindingContext = MyWellness.VMWeatherViewModelStatic;
                    WeatherRoot weatherResponse = null;
                    // The provider's CityState string is passed to GetWeather as the city when no
                    // coordinates are stored.
                    var getCity = MyWellness.VMProviderStatic.SelectedProvider.CityState;

                    if (MyWellness.MyLocation != null)
                    {
                        MyWellness.VMWeatherViewModelStatic.Location = MyWellness.MyLocation;
                        weatherResponse = await MyWellness.VMWeatherViewModelStatic.GetWeatherFromLocation(MyWellness.MyLocation.Latitude, MyWellness.MyLocation.Longitude, MyViewModels.Units.Imperial);
                    }
                    else if (!string.IsNullOrEmpty(getCity) && getCity != "" && getCity != null)
                    {
                        weatherResponse = await MyWellness.VMWeatherViewModelStatic.GetWeather(getCity);
                    }


                    if (weatherResponse != null)
                    {
                        ShowWeaather.IsVisible = true;
                        NoWeaather.IsVisible = false;
                        if (DeviceInfo.Platform == DevicePlatform.Android)
                        {
                            WeatherImage.Source = MyWellness.WebURI + "/Images/" + weatherResponse.Weather[0].Icon + ".webp";
                        }
                        else
                        {
                            WeatherImage.Source = MyWellness.WebURI + "/Images/" + weatherResponse.Weather[0].Icon + ".gif";
                        }

                        TempLbl.Text = MyWellness.VMWeatherViewModelStatic.Temp;
                        NameLbl.Text = MyWellness.VMWeatherViewModelStatic.Name;
                        ConditionLbl.Text = MyWellness.VMWeatherViewModelStatic.Condition;
                    }
                    else
                    {
                        ShowWeaather.IsVisible = false;
                        NoWeaather.IsVisible = true;
                    }
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        if (time >= 0 & time <= 6)
                        {
                            LblDayStatus.Text = "Good Night";
                        }
                        else if (time > 18 & time <= 23)
                        {
                            LblDayStatus.Text = "Good Evening";
                        }
                        else if (time > 6 & time < 12)
                        {
                            LblDayStatus.Text = "Good Morning";
                        }
                        else if (time >= 12 & time <= 18)
                        {
                            LblDayStatus.Text = "Good Afternoon";
                        }
                    });
                }
                catch { }
            }
        }
        /// <summary>
        /// Loads the vital schedule, tags the device record with the selected patient's
        /// demographics ID and posts it as JSON to /api/UserDeviceDetails. The post result is not
        /// inspected, and any exception is swallowed.
        /// </summary>
        private async void SendDeviceDetails()
        {
            try
            {
                MyWellness.VMPracticeUserStatic.LoadPatientVitalSchedule();
                userDeviceDetail.ExternalID = MyWellness.VMPatientStatic.SelectedPatient.PatientDemographicsID;
                string uri = "/api/UserDeviceDetails";
                // Serialization runs on the thread pool through Task.Run before the awaited post.
                var json = await Task.Run(() => JsonConvert.SerializeObject(userDeviceDetail));
                var result = await MyWellness.apiClient.Post(uri, json);
            }
            catch (Exception)
            {
            }
        }
        async void OnCancel(object sender, EventArgs e)
        {
            // Removes this page from the navigation stack.
            await Navigation.PopAsync();
        }
		async void OnLogin(object sender, EventArgs args)
        {
            // Disables the page so repeated taps don't start a second navigation. Only the VC247
            // location-failure path turns it back on; the other paths leave it disabled.
            IsEnabled = false;
            if (MyWellness.AppMode.AppType == AppModeType.ALDANIX)
           {
                // ALDANIX mode goes straight to the dashboard, passing false.
                await Navigation.PushAsync(new MainDashboard(false));
               
            }
            else if (MyWellness.AppMode.AppType == AppModeType.VC247)
            {
                CrossHud.Current.Show("Getting location details");
                // A HUD message is shown while the position is fetched, and it is dismissed on
                // both the failure and success paths.
                var locationResult = await CurrentLocation.GetCurrentPosition();
                if (locationResult == null)
                {
                    CrossHud.Current.Dismiss();
                    IsEnabled = true;
                    // The alert's choice is not read. Either button simply closes it and the
                    // handler returns.
                    await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Please Allow Access", "Your current location allows us to  provide you certain features like local weather on welcome screen and availability of nearest doctors for virtual visit.", "Open Settings", "Later");
                    IsEnabled = true;
                    return;
                }
                // Stores the coordinates in shared state, which OnAppearing prefers over the
                // stored city when choosing how to fetch weather.
                MyWellness.MyLocation = new Location
                {
                    Latitude = locationResult.Latitude,
                    Longitude = locationResult.Longitude
                };
                // The place details and the address are fetched only after the coordinates are
                // stored.
                MyWellness.ActiveAddressWithLOcation = await CurrentLocation.GetPlaceInformation();
                MyWellness.VMPatientStatic.ActiveLocationAddress = await CurrentLocation.GetLocationAddress();
                CrossHud.Current.Dismiss();
                // Sender and message name are both "OpenVC247". Whatever subscribes to that name
                // in MessagingCenter carries the navigation on from here.
                MessagingCenter.Send("OpenVC247", "OpenVC247");
            }
            else if (MyWellness.AppMode.AppType == AppModeType.NHC247)
            {
                CrossHud.Current.Dismiss();
                // The NHC247 signal is posted onto the main thread.
                Device.BeginInvokeOnMainThread(() =>
                {
                    MessagingCenter.Send("OpenNHC247", "OpenNHC247");
                });
            }

            
        }
    }
}
