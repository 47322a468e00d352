/*
 * Keeps the app's process-wide state in static properties: the app mode, the server addresses, the
 * session token and HTTP client, the local storages and one instance of each view model. The
 * constructor fills all of them, so code that reads these statics depends on it having run first.
 * A login through GenerateToken or GenerateTokenForProvider posts credentials via RequestToken. On
 * success it replaces access_token and apiClient and hands the signed-in id or provider to the
 * matching view model. StartBackgroundService registers its two periodic jobs once per process.
 */
using LUMISOFT.MyWellnessPortal.ViewModels;
using LUMISOFT.MyWellnessPortal.MyViewModels;
using Matcha.BackgroundService;
using Newtonsoft.Json;
using Prisalin.WellnessPortal.MyHelper;
using Prisalin.WellnessPortal.MyInterfaces;
using Prisalin.WellnessPortal.MyModels;
using Prisalin.WellnessPortal.MyModels.DataEntry;
using Prisalin.WellnessPortal.MyModels.ProviderToken;
using Prisalin.WellnessPortal.MyStorage;
using Prisalin.WellnessPortal.MyViewModels;
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace LUMISOFT.MyWellnessPortal
{
    /// <summary>
    /// The application's global state: flavour and role, server settings, the session's token and client,
    /// the local storages and every view-model singleton. Created once by the App with the platform's picker service.
    /// </summary>
    public class MyWellness
    {
        public static Mode AppMode { get; set; }
        public static string AppName { get; set; }
        public static string LoginMode { get; set; }
        public static UserMode ActiveUserMode { get; set; }

        public static string WebURI { get; set; }
        public static string GoogleKey { get; set; } = "";
        /// <summary>The hosts some pages call directly: the mobile API (care team), the scheduling API (appointment slots) and the web portal (device sign-in).</summary>
        public static string MobileApiURI { get; set; } = "https://mobile-api.wellness.example";
        public static string SchedulingApiURI { get; set; } = "https://api.wellnessportal.example";
        public static string WebPortalURI { get; set; } = "https://wellness-portal.example";
        public static string GoogleMapsURI { get; set; } = "https://maps.googleapis.com";
        public static double ScreenWidth { get; set; }

        /// <summary>
        /// Null until a login succeeds; every successful login replaces it with a new
        /// AppHttpClient.
        /// </summary>
        public static AppHttpClient apiClient { get; set; }
        /// <summary>
        /// Starts as an empty detail whose access_token is null, which GenerateToken reads as "no
        /// session yet"; each login attempt resets it before asking the server.
        /// </summary>
        public static AccessTokenDetail access_token { get; set; } = new AccessTokenDetail();
        public static ProviderAuthTokenDetail _ProviderAuthTokenDetail { get; set; } = new ProviderAuthTokenDetail();
        public static PendingRecordStorage Database { get; set; }
        public static EventLoggerStorage EventLogger { get; set; }
        public static Xamarin.Essentials.Location MyLocation { get; set; }
        public static Xamarin.Essentials.Placemark ActiveAddressWithLOcation { get; set; }

        public static VMPracticeUser VMPracticeUserStatic { get; set; }
        public static VMPatient VMPatientStatic { get; set; }
        public static VmObservation VmObservationStatic { get; set; }
        public static VMPatientHealth VMPatientHealthStatic { get; set; }
        public static VMPatientObservation VMPatientObservationStatic { get; set; }
        public static ChatMessageViewModel ChatVMStatic { get; set; }
        public static VMMultImagePicker VMMultImagePickerStatic { get; set; }
        public static VMBodyWeight VMBodyWeightStatic { get; set; }
        public static VMProvider VMProviderStatic { get; set; }
        public static VMPatientEducationalResource VMPatientEducationalResourceStatic { get; set; }
        public static WeatherViewModel VMWeatherViewModelStatic { get; set; }
        public static VMScheduleAppointment VMScheduleAppointmentStatic { get; set; }
        public static VMMyDevices VMMyDevicesStatic { get; set; }
        public static ALDANIXDataEntryForm ALDANIXForm { get; set; }

        public class PatientDevice
        {
            public string DeviceName { get; set; }
        }

        /// <summary>
        /// Every static is overwritten here, so constructing a second instance discards all
        /// view-model state and storages of the first; the picker service is handed only to
        /// VMMultImagePicker.
        /// </summary>
        public MyWellness(IMultiMediaPickerService multiMediaPickerService, Mode appMode, string loginMode)
        {
            AppMode = appMode;
            AppName = appMode.AppName;
            LoginMode = loginMode;
            // a phone's width in device-independent pixels: the slide-up menu sizes its buttons from it
            ScreenWidth = 360;

            Database = new PendingRecordStorage();
            EventLogger = new EventLoggerStorage();

            VMPracticeUserStatic = new VMPracticeUser();
            VMPatientStatic = new VMPatient();
            VmObservationStatic = new VmObservation();
            VMPatientHealthStatic = new VMPatientHealth();
            VMPatientObservationStatic = new VMPatientObservation();
            ChatVMStatic = new ChatMessageViewModel();
            VMMultImagePickerStatic = new VMMultImagePicker(multiMediaPickerService);
            VMBodyWeightStatic = new VMBodyWeight();
            VMProviderStatic = new VMProvider();
            VMPatientEducationalResourceStatic = new VMPatientEducationalResource();
            VMWeatherViewModelStatic = new WeatherViewModel();
            VMScheduleAppointmentStatic = new VMScheduleAppointment();
            VMMyDevicesStatic = new VMMyDevices();
            ALDANIXForm = new ALDANIXDataEntryForm();
        }

        /// <summary>
        /// Set on the first start and never reset in this class, so later calls return without
        /// registering the jobs again.
        /// </summary>
        static bool backgroundServiceStarted;

        public static void StartBackgroundService()
        {
            if (backgroundServiceStarted)
                return;
            backgroundServiceStarted = true;
            // Factories are registered, not instances; both jobs are given the argument 60.
            BackgroundAggregatorService.Add(() => new PeriodicWebCall(60));
            BackgroundAggregatorService.Add(() => new PeriodicEventCall(60));
            BackgroundAggregatorService.StartBackgroundService();
        }

        /// <summary>
        /// Each call uses its own HttpClient, disposed afterwards, and deserializes the reply body
        /// whatever the HTTP status; an empty body yields null, which both callers check for.
        /// </summary>
        static async Task<T> RequestToken<T>(string path, string userId, string password) where T : class
        {
            var credentials = new LoginCredentialsApiModel { UsernameOrEmail = userId, Password = password };
            using (var client = new HttpClient())
            {
                var body = new StringContent(JsonConvert.SerializeObject(credentials), Encoding.UTF8, "application/json");
                var response = await client.PostAsync(WebURI + path, body);
                return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync());
            }
        }

        /// <summary>Patient login: on success the session token, the client and the patient's id are set.</summary>
        public static async Task GenerateToken(bool freshToken, string userId, string password)
        {
            // With freshToken false and a token already held, the server isn't called and the
            // current session stays; for example, a second call after a successful login returns
            // here.
            if (!freshToken && access_token.access_token != null)
                return;
            // Cleared before the request so that a failed login leaves no error from earlier,
            // patient id 0 and no token.
            VMPracticeUserStatic.ErrorMessage = null;
            VMPatientStatic.SelectedPatient.PatientDemographicsID = 0;
            access_token = new AccessTokenDetail();
            try
            {
                var status = await RequestToken<TokenStatus>("/api/token", userId, password);
                // Success needs a reply, its Successful flag and a Response; the patient's id
                // (ID2) becomes both the token's ID and the selected patient.
                if (status != null && status.Successful && status.Response != null)
                {
                    access_token = new AccessTokenDetail { access_token = status.Response.AccessToken, ID = status.Response.ID2 };
                    apiClient = new AppHttpClient();
                    VMPatientStatic.SelectedPatient.PatientDemographicsID = status.Response.ID2;
                }
                else
                    VMPracticeUserStatic.ErrorMessage = status?.ErrorMessage ?? "Invalid User Name and Password";
            }
            catch (Exception ex) when (ex is HttpRequestException || ex is JsonException || ex is TaskCanceledException)
            {
                // Only HTTP, JSON and cancellation (timeout) failures land here; any other
                // exception propagates to the caller.
                VMPracticeUserStatic.ErrorMessage = ex.Message;
            }
        }

        /// <summary>Provider or nurse login: on success the provider, its practice locations, the token and the client are set.</summary>
        public static async Task GenerateTokenForProvider(string userId, string password)
        {
            // Unlike the patient login there is no cached-token shortcut; both details are reset,
            // so a reply that is not a success leaves them empty without setting ErrorMessage.
            _ProviderAuthTokenDetail = new ProviderAuthTokenDetail();
            access_token = new AccessTokenDetail();
            try
            {
                var token = await RequestToken<ProviderToken>("/api/token/provider", userId, password);
                if (token != null && token.Successful && token.ProviderAuthTokenDetail != null)
                {
                    _ProviderAuthTokenDetail = token.ProviderAuthTokenDetail;
                    var provider = _ProviderAuthTokenDetail.Provider;
                    // Without a Provider in the reply the token's ID is 0 and SelectedProvider is
                    // set to null.
                    access_token = new AccessTokenDetail { access_token = _ProviderAuthTokenDetail.AccessToken, ID = provider?.ProviderId ?? 0 };
                    apiClient = new AppHttpClient();
                    VMProviderStatic.SelectedProvider = provider;
                    VMProviderStatic.PracticeLocations = _ProviderAuthTokenDetail.PracticeLocations;
                }
            }
            catch (Exception ex) when (ex is HttpRequestException || ex is JsonException || ex is TaskCanceledException)
            {
                VMPracticeUserStatic.ErrorMessage = ex.Message;
            }
        }

        /// <summary>Age in whole years.</summary>
        public static int Age(DateTime dob)
        {
            var today = DateTime.Today;
            var age = today.Year - dob.Year;
            // Takes one year off when this year's birthday hasn't come yet: born on the 15th of a
            // month and checked on the 14th of that month 24 years later gives 24 - 1 = 23. A 29
            // February birthday counts on 1 March in non-leap years.
            if (dob.Date > today.AddYears(-age))
                age--;
            return age;
        }

        public static string GenderCheck()
        {
            var gender = VMPatientStatic.SelectedPatient?.Gender;
            // Any gender whose trimmed text starts with F, in either case, gives "F"; null, empty,
            // other text or no selected patient give "M".
            return gender != null && gender.Trim().StartsWith("F", StringComparison.OrdinalIgnoreCase) ? "F" : "M";
        }

        // the default avatar: a 1×1 grey PNG
        const string DefaultProfileImage = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAAAAAA6fptVAAAACklEQVR4nGO4DwAAxgDFzIOv8gAAAABJRU5ErkJggg==";

        /// <summary>
        /// Decodes the constant on every call and returns a new stream at position 0, which the
        /// caller owns and must dispose.
        /// </summary>
        public static Stream GetStreamProfileImage() => new MemoryStream(Convert.FromBase64String(DefaultProfileImage));

        public static string GetEditItemText() => "edit.png";
    }

    /// <summary>The session token the app sends as Bearer (and to the chat hub), and the signed-in user's id.</summary>
    public class AccessTokenDetail
    {
        public string access_token { get; set; }
        /// <summary>
        /// The patient's demographics id after a patient login, or the provider id (0 if absent)
        /// after a provider login.
        /// </summary>
        public long ID { get; set; }
    }

    public enum UserMode
    {
        Patient,
        Provider,
        Nurse,
    }
}

/// <summary>
/// Declared in the global namespace, outside LUMISOFT.MyWellnessPortal, so it is reachable without
/// any using directive.
/// </summary>
public enum AppModeType
{
    ALDANIX,
    LVC,
    VC247,
    NHC247,
}
