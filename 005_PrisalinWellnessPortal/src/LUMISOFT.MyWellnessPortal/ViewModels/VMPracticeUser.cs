/*
 * Drives patient and provider sign-in, chat start-up, dashboard tiles, the symptom list and
 * loading of the selected patient, keeping most of its results in the shared static state on
 * MyWellness (SelectedPatient, access tokens, apiClient, the chat view model). A patient sign-in
 * runs OnLogin, then GenerateToken, then ChatInit once a token exists, then takes the patient from
 * local storage or from the API, and LoadPatientData derives the display name and picture URL. A
 * provider sign-in runs OnLoginProvider, then GenerateTokenForProvider, then ChatInit, and then
 * navigates by app type. The token helpers read the UserID and Password properties, so callers
 * must set them first. Secure storage keys combine the device model, the app type and a suffix, so
 * a value reads back only on the same model and app type.
 */
using Prisalin.WellnessPortal.MyHelper;
using Plugin.Calendars.Abstractions;
using LUMISOFT.MyWellnessPortal.Model;
using System.Threading.Tasks;
using Xamarin.Essentials;
using System.Net.Http;
using System;
using Plugin.Hud;
using Plugin.Media;
using Newtonsoft.Json;
using LUMISOFT.MyWellnessPortal.My_Templates.My_Mis;
using Prisalin.WellnessPortal.MyControls.Visual;
using Xamarin.Forms;
using AsyncAwaitBestPractices.MVVM;
using System.Linq;
using FM.IceLink;
using System.ComponentModel;
using FM.WebSync;
using Prisalin.WellnessPortal.MyModels;
using Prisalin.WellnessPortal.MyModels.Rpm;
using ElvoTra;
using PatientDemographic = LUMISOFT.MyWellnessPortal.Model.PatientDemographic;
using Microsoft.AppCenter.Crashes;
using System.IO;
using Prisalin.WellnessPortal.Enums;
using Plugin.Calendars;
using System.Collections.ObjectModel;
using MvvmHelpers;
using System.Collections.Generic;
using Prisalin.WellnessPortal;
using Prisalin.WellnessPortal.MyStorage;
using Prisalin.WellnessPortal.MyHelper.VirtualAppointment;
using Prisalin.WellnessPortal.Extensions;
using Newtonsoft.Json.Linq;

namespace LUMISOFT.MyWellnessPortal.ViewModels
{
    /// <summary>
    /// Several setters here notify bindings on every assignment, even when the value is unchanged;
    /// ActiceUserCredential is the exception and skips notifying when the same reference is set
    /// again.
    /// </summary>
    public class VMPracticeUser : BaseViewModel
    {
        /// <summary>The host of the pictures of a provider's patients.</summary>
        public static string PictureURI { get; set; } = "https://srv.clinic-portal.example";
        private ObservableCollection<DashboardItem> _DashboardItems = new ObservableCollection<DashboardItem>();

        /// <summary>
        /// LoadDashboard clears and refills this collection in place, so existing bindings see the
        /// new items without the setter running.
        /// </summary>
        public ObservableCollection<DashboardItem> DashboardItems { get => _DashboardItems; set { _DashboardItems = value; OnPropertyChanged(nameof(DashboardItems)); } }
        /// <summary>
        /// Stays null until ChatInit runs under the NHC247 app type; other app types never create
        /// it here.
        /// </summary>
        public ElvoTra.ChatService ChatService { get; set; }
        /// <summary>
        /// Receives every non-null incoming chat message through InsertOrUpdate, whether it is
        /// shown, marks a deletion, or is ignored.
        /// </summary>
        ChatMessagesStorage chatMessagesStorage = new ChatMessagesStorage();

        /// <summary>
        /// Builds a new chat service on each call, authenticates it with MyWellness.access_token
        /// and the web URI, and connects it. The message handler is attached only after
        /// ConnectAsync completes, so messages raised before that point do not reach
        /// ChatService_OnReceivedTeleMessage. For any app type other than NHC247 it does nothing,
        /// including when OnLoginProvider calls it.
        /// </summary>
        public async Task ChatInit()
        {
            if (MyWellness.AppMode.AppType == AppModeType.NHC247)
            {
                ChatService = new ElvoTra.ChatService();
                ChatService.Init(MyWellness.access_token.access_token, MyWellness.WebURI);
                await ChatService.ConnectAsync();
                ChatService.OnReceivedTeleMessage += ChatService_OnReceivedTeleMessage;

            }
        }

        /// <summary>
        /// Splits messages on whether the sender is the signed-in provider. Example: with provider
        /// Id "42", an "Audio" message from sender 17 is downloaded, appended to the chat list and
        /// stored. A "Text" message from sender 42 is only stored. A "Deleted" message from sender
        /// 42 marks the matching listed message as deleted, then is stored.
        /// </summary>
        private void ChatService_OnReceivedTeleMessage(object sender, ElvoTra.EventHandlers.TeleMessageEventArgs e)
        {
            try
            {
                var Message = e.TeleMessenger;
                if (Message != null)
                {
                    // long.Parse throws when the provider Id is not numeric, and the catch below
                    // rethrows it to whoever raised the event.
                    long PatientDemographicId = long.Parse(MyWellness._ProviderAuthTokenDetail.Id);
                    if (Message.SenderID != PatientDemographicId)
                    {
                        if (Message.MediaType != "Deleted")
                        {
                            // Only audio and video payloads need a separate file download before
                            // the message is listed.
                            if (Message.MediaType == "Audio" || Message.MediaType == "Video")
                            {
                                MyWellness.ChatVMStatic.DownloadChatFileData(Message);
                            }
                            MyWellness.ChatVMStatic.ChatMessageInfo.Add(Message);
                        }
                    }
                    else
                    {
                        if (Message.MediaType == "Deleted")
                        {
                            // Looks up the already listed message by MessageID. When none matches,
                            // no list change or refresh happens, but the message is still stored
                            // below.
                            var DeletedeMessage = MyWellness.ChatVMStatic.ChatMessageInfo.Where(en => en.MessageID == Message.MessageID).FirstOrDefault();
                            if (DeletedeMessage != null)
                            {
                                DeletedeMessage.MediaType = "Deleted";
                                // The string "RefreshList" is the sender and "Refresh" is the
                                // message key, so only subscribers registered for "Refresh" with a
                                // string sender redraw the list.
                                MessagingCenter.Send<string>("RefreshList", "Refresh");
                            }
                        }
                    }
                    // Runs for all non-null messages, after the branches above, so local storage
                    // also records deletions and the user's own messages.
                    chatMessagesStorage.InsertOrUpdate(Message);
                }
            }
            catch(Exception)
            {
                throw;
            }
        }

        ObservableCollection<ConditionalOption> _MedicalConditions = new ObservableCollection<ConditionalOption>();
        public ObservableCollection<ConditionalOption> MedicalConditions { get => _MedicalConditions; set { _MedicalConditions = value; OnPropertyChanged(nameof(MedicalConditions)); } }

        RegisterCredentialsApiModel _registerCredentialsApiModel = new RegisterCredentialsApiModel();
        public RegisterCredentialsApiModel registerCredentialsApiModel { get => _registerCredentialsApiModel; set { _registerCredentialsApiModel = value; OnPropertyChanged(nameof(registerCredentialsApiModel)); } }
        UserCredential _ActiceUserCredential = new UserCredential();
        /// <summary>
        /// The reference equality check stops a repeated assignment of the same object from raising
        /// PropertyChanged.
        /// </summary>
        public UserCredential ActiceUserCredential { get => _ActiceUserCredential; set { if (_ActiceUserCredential == value) return; _ActiceUserCredential = value; OnPropertyChanged(nameof(ActiceUserCredential)); } }
        /// <summary>
        /// The nine strength colour fields all start from the same value and change only through
        /// their setters, each of which notifies its own binding.
        /// </summary>
        string _PasswordStrengthColor0 = "#C0C0C0";
        public string PasswordStrengthColor0 { get => _PasswordStrengthColor0; set { _PasswordStrengthColor0 = value; OnPropertyChanged(nameof(PasswordStrengthColor0)); } }
        string _PasswordStrengthColor1 = "#C0C0C0";
        public string PasswordStrengthColor1 { get => _PasswordStrengthColor1; set { _PasswordStrengthColor1 = value; OnPropertyChanged(nameof(PasswordStrengthColor1)); } }
        string _PasswordStrengthColor2 = "#C0C0C0";
        public string PasswordStrengthColor2 { get => _PasswordStrengthColor2; set { _PasswordStrengthColor2 = value; OnPropertyChanged(nameof(PasswordStrengthColor2)); } }
        string _PasswordStrengthColor3 = "#C0C0C0";

        public string PasswordStrengthColor3 { get => _PasswordStrengthColor3; set { _PasswordStrengthColor3 = value; OnPropertyChanged(nameof(PasswordStrengthColor3)); } }
        string _PasswordStrengthColor4 = "#C0C0C0";

        public string PasswordStrengthColor4 { get => _PasswordStrengthColor4; set { _PasswordStrengthColor4 = value; OnPropertyChanged(nameof(PasswordStrengthColor4)); } }

        string _PasswordStrengthColor5 = "#C0C0C0";

        public string PasswordStrengthColor5 { get => _PasswordStrengthColor5; set { _PasswordStrengthColor5 = value; OnPropertyChanged(nameof(PasswordStrengthColor5)); } }

        string _PasswordStrengthColor6 = "#C0C0C0";

        public string PasswordStrengthColor6 { get => _PasswordStrengthColor6; set { _PasswordStrengthColor6 = value; OnPropertyChanged(nameof(PasswordStrengthColor6)); } }

        string _PasswordStrengthColor8 = "#C0C0C0";

        public string PasswordStrengthColor8 { get => _PasswordStrengthColor8; set { _PasswordStrengthColor8 = value; OnPropertyChanged(nameof(PasswordStrengthColor8)); } }

        string _PasswordStrengthColor7 = "#C0C0C0";
        public string PasswordStrengthColor7 { get => _PasswordStrengthColor7; set { _PasswordStrengthColor7 = value; OnPropertyChanged(nameof(PasswordStrengthColor7)); } }

        /// <summary>
        /// Starts as "UnVerified" and changes only through the setter.
        /// </summary>
        string _PasswordStrength = "UnVerified";
        public string PasswordStrength { get => _PasswordStrength; set { _PasswordStrength = value; OnPropertyChanged(nameof(PasswordStrength)); } }

        bool _CanChangePassword = false;
        public bool CanChangePassword { get => _CanChangePassword; set { _CanChangePassword = value; OnPropertyChanged(nameof(CanChangePassword)); } }

        /// <summary>
        /// The rule indicators start as "Red"; the setters accept any string and notify bindings.
        /// </summary>
        string _ContainsEightDigits = "Red";
        public string ContainsEightDigits { get => _ContainsEightDigits; set { _ContainsEightDigits = value; OnPropertyChanged(nameof(ContainsEightDigits)); } }

        string _ContainsSpecialCharacter = "Red";
        public string ContainsSpecialCharacter { get => _ContainsSpecialCharacter; set { _ContainsSpecialCharacter = value; OnPropertyChanged(nameof(ContainsSpecialCharacter)); } }

        string _ContainsUpperCase = "Red";
        public string ContainsUpperCase { get => _ContainsUpperCase; set { _ContainsUpperCase = value; OnPropertyChanged(nameof(ContainsUpperCase)); } }

        string _ContainsNumber = "Red";
        public string ContainsNumber { get => _ContainsNumber; set { _ContainsNumber = value; OnPropertyChanged(nameof(ContainsNumber)); } }

        string _BothPasswordMatch = "Red";
        public string BothPasswordMatch { get => _BothPasswordMatch; set { _BothPasswordMatch = value; OnPropertyChanged(nameof(BothPasswordMatch)); } }

        /// <summary>
        /// Set only by SetSystemCheckerPregnancy in the shown code; it keeps its last value when
        /// the patient's gender is empty.
        /// </summary>
        bool _IsPatientFemale = false;

        public bool IsPatientFemale { get => _IsPatientFemale; set { _IsPatientFemale = value; OnPropertyChanged(nameof(IsPatientFemale)); } }

        VirtualAppointment _ActiveVirtualAppointment = new VirtualAppointment();

        public VirtualAppointment ActiveVirtualAppointment { get => _ActiveVirtualAppointment; set { _ActiveVirtualAppointment = value; OnPropertyChanged(nameof(ActiveVirtualAppointment)); } }
        Newtonsoft.Json.JsonSerializer _serializer = new Newtonsoft.Json.JsonSerializer();
        public SymptomsCheck WhereToGo { get; set; }
        /// <summary>
        /// Acts as the in-memory layer of the cache that LoadSymptomList fills.
        /// </summary>
        ObservableCollection<DropDownItem> symptoms = new ObservableCollection<DropDownItem>();
        public ObservableCollection<DropDownItem> Symptoms { get => symptoms; set { symptoms = value; OnPropertyChanged(nameof(Symptoms)); } }

        /// <summary>
        /// Uses three layers. When the in-memory list already has items, nothing happens; otherwise
        /// it reads the local item store, and only when that is also empty does it download the
        /// JSON list. Example: on the first run with an empty store and a JSON list of three
        /// strings, three items are built and saved; on the next run the store returns those three
        /// items and no request is made. Any exception is reported to Crashes, and Symptoms may
        /// then stay empty.
        /// </summary>
        public async Task LoadSymptomList()
        {
            try
            {
                DropDownItemStorage dropDownItemStorage = new DropDownItemStorage();
                if (!Symptoms.Any())
                {
                    Symptoms = new ObservableCollection<DropDownItem>(dropDownItemStorage.ReadAllItems());
                    var symptomOptions = new PredictiveRootObject();
                    if (!Symptoms.Any())
                    {

                        // Uses the request variant without the base address, so the full URL is
                        // built from WebURI here.
                        var response = await MyWellness.apiClient.GetWithoutBaseAddressAsync(MyWellness.WebURI + "/SymtomList.json");
                        var content = response;

                        // Moves stream deserialization onto the thread pool rather than the
                        // calling thread.
                        await Task.Run(async () =>
                        {
                            symptomOptions = (await content.Content.ReadAsStreamAsync()).DeserializeJsonFromStream<PredictiveRootObject>();
                        });
                        // The setter fires once for the empty collection; each Add below then
                        // reaches bindings through the collection's own change notifications.
                        Symptoms = new ObservableCollection<DropDownItem>();
                        foreach (var item in symptomOptions.predictive.predictive_text)
                        {
                            Symptoms.Add(new DropDownItem
                            {
                                SubGroupName = item
                            });

                        }
                        // Persists the downloaded list so the next load is served by the store
                        // branch above.
                        dropDownItemStorage.CreateBulkItem(Symptoms);

                    }
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }
        string _NewPassword = string.Empty;
        public string NewPassword { get => _NewPassword; set { _NewPassword = value; OnPropertyChanged(nameof(NewPassword)); } }

        string _ConfirmPassword = string.Empty;
        public string ConfirmPassword { get => _ConfirmPassword; set { _ConfirmPassword = value; OnPropertyChanged(nameof(ConfirmPassword)); } }

        ObservableCollection<ProviderPatientList> _AppointmentList = new ObservableCollection<ProviderPatientList>();
        public ObservableCollection<ProviderPatientList> AppointmentList { get => _AppointmentList; set { _AppointmentList = value; OnPropertyChanged(nameof(AppointmentList)); } }

        /// <summary>
        /// Sets up eight colour entries with SeqID 1 through 8 in a fixed order.
        /// </summary>
        public VMPracticeUser()
        {
            ColorResources = new List<ColorResource>()
            {
                new ColorResource{ SeqID =1, ColorCode="#F6931E"},
                new ColorResource{ SeqID =2, ColorCode="#167067"},
                new ColorResource{ SeqID =3, ColorCode="#0A4974"},
                new ColorResource{ SeqID =4, ColorCode="#9C2249"},
                new ColorResource{ SeqID =5, ColorCode="#336C27"},
                new ColorResource{ SeqID =6, ColorCode="#A8423E"},
                new ColorResource{ SeqID =7, ColorCode="#9F2319"},
                new ColorResource{ SeqID =8, ColorCode="#5E3770"}
            };
        }

        /// <summary>
        /// In "Patient" mode each label gets the prefix "My " and three extra tiles are added,
        /// giving nine tiles; in any other mode the six shared tiles have no prefix. Example: the
        /// Biometrics tile reads "My Biometrics" for a patient and "Biometrics" otherwise. "Find a
        /// Doctor" never takes the prefix.
        /// </summary>
        public void LoadDashboard()
        {
            string Appname = "My ";
            if (MyWellness.LoginMode != "Patient")
                Appname = string.Empty;

            DashboardItems.Clear();
            DashboardItems.Add(new DashboardItem { DisplayName = $"{Appname}Dashboard", PictureURL = $"MyDashboard" });
            DashboardItems.Add(new DashboardItem { DisplayName = $"{Appname}Biometrics", PictureURL = $"MyBiometrics" });
            DashboardItems.Add(new DashboardItem { DisplayName = $"{Appname}Preventive Care", PictureURL = $"PreventiveCare" });
            DashboardItems.Add(new DashboardItem { DisplayName = $"{Appname}Health Risk", PictureURL = $"HealthRisk" });
            DashboardItems.Add(new DashboardItem { DisplayName = $"{Appname}Health Management", PictureURL = $"HealthManagement" });
            DashboardItems.Add(new DashboardItem { DisplayName = $"{Appname}Chart", PictureURL = $"MyChart" });
            if (MyWellness.LoginMode == "Patient")
            {
                DashboardItems.Add(new DashboardItem { DisplayName = $"{Appname}Symptom Advisor", PictureURL = $"MySymptomChecker" });
                DashboardItems.Add(new DashboardItem { DisplayName = $"{Appname}Care Team", PictureURL = $"MyCareTeam" });
                DashboardItems.Add(new DashboardItem { DisplayName = "Find a Doctor", PictureURL = $"FindADoctor" });
            }
        }

        /// <summary>
        /// Only the first letter matters, compared without case. "Female" or "f" gives true, "M"
        /// gives false. A null or empty gender returns without touching IsPatientFemale, so its
        /// previous value stays.
        /// </summary>
        public void SetSystemCheckerPregnancy()
        {
            if (MyWellness.VMPatientStatic.SelectedPatient.Gender != null & MyWellness.VMPatientStatic.SelectedPatient.Gender != "" & MyWellness.VMPatientStatic.SelectedPatient.Gender != string.Empty)
            {
                if (MyWellness.VMPatientStatic.SelectedPatient.Gender.ToLower().StartsWith("f"))
                {
                    IsPatientFemale = true;
                    return;
                }
                else
                {
                    IsPatientFemale = false;
                    return;
                }
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// Runs on the thread pool and updates SelectedPatient in place. The full name is LastName
        /// then FirstName (LastName "B" with FirstName "A" gives "B A"). Exceptions are reported to
        /// Crashes with a tag and are not rethrown, so callers carry on.
        /// </summary>
        private async Task LoadPatientData()
        {
            await Task.Run(() =>
            {
                try
                {
                    MyWellness.VMPatientStatic.SelectedPatient.PatientFullName = MyWellness.VMPatientStatic.SelectedPatient.LastName + " " + MyWellness.VMPatientStatic.SelectedPatient.FirstName;
                    MyWellness.VMPatientStatic.SelectedPatient.PatientDemographicsID = MyWellness.VMPatientStatic.SelectedPatient.PatientDemographicsID;


                    // Patients load their picture through the profile image API on WebURI; every
                    // other login mode uses the static PictureURI host.
                    if (MyWellness.LoginMode == "Patient")
                    {
                        MyWellness.VMPatientStatic.SelectedPatient.PictureURL = MyWellness.WebURI + "/api/PatientDemographics/GetProfileImage?PatientDemographicsID=" + MyWellness.VMPatientStatic.SelectedPatient.PatientDemographicsID.ToString();
                    }
                    else
                    {
                        MyWellness.VMPatientStatic.SelectedPatient.PictureURL = PictureURI + "/images/patient/" + MyWellness.VMPatientStatic.SelectedPatient.PatientDemographicsID.ToString();
                    }
                }
                catch (Exception ex)
                {
                    Dictionary<string, string> properties = new Dictionary<string, string>();
                    properties.Add("LoadPatientData", "VMPracticeUser");
                    Crashes.TrackError(ex, properties);
                }
            });
        }


        /// <summary>
        /// Notifies on every assignment, even when the value is unchanged.
        /// </summary>
        bool _isBusy;
        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                _isBusy = value;
                OnPropertyChanged(nameof(IsBusy));
            }
        }


        public PatientStorage SelectedPatientStorage { get; set; }

        /// <summary>
        /// Passes the UserID and Password properties, so OnLoginProvider assigns them before
        /// calling this.
        /// </summary>
        private async Task GenerateTokenForProvider()
        {
            await MyWellness.GenerateTokenForProvider(UserID, Password);
        }
        public List<ColorResource> ColorResources { get; set; }

        /// <summary>
        /// Chat starts only when token generation leaves a non-null access token; FreshToken is
        /// passed through unchanged.
        /// </summary>
        private async Task GenerateToken(bool FreshToken)
        {
            await MyWellness.GenerateToken(FreshToken, UserID, Password);
            if (MyWellness.access_token.access_token != null)
            {
                await ChatInit();
            }
        }

        /// <summary>
        /// OnLogin fetches the patient from the API only while this is null; when it is set, that
        /// path returns Reject.
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Acts as the guard against overlapping OnLogin calls; every return path inside OnLogin
        /// clears it.
        /// </summary>
        public bool IsLogging { get; set; }
        /// <summary>
        /// Builds the key from DeviceInfo.Model, the app type name and a suffix per mode ("",
        /// "Login" or "ProLogin"). Example: model "X" with app type NHC247 reads "XNHC247Login" for
        /// user credentials. The username plays no part in the key. An unmatched mode or any
        /// exception returns null.
        /// </summary>
        public async Task<string> GetStoredDataAsync(StorageMode storageMode, string username)
        {
            try
            {
                if (storageMode == StorageMode.CheckedInPatientName)
                {
                    var data = await SecureStorage.GetAsync(DeviceInfo.Model + MyWellness.AppMode.AppType.ToString());
                    return data;
                }
                else if (storageMode == StorageMode.UserCredentials)
                {
                    var data = await SecureStorage.GetAsync(DeviceInfo.Model + MyWellness.AppMode.AppType.ToString() + "Login");
                    return data;
                }
                else if (storageMode == StorageMode.ProviderCredentials)
                {
                    var data = await SecureStorage.GetAsync(DeviceInfo.Model + MyWellness.AppMode.AppType.ToString() + "ProLogin");
                    return data;
                }
                return null;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Uses the same key scheme as GetStoredDataAsync, so a value written for one mode is read
        /// back by the same mode. Nothing is written when username is null, although the username
        /// is not part of the key. Exceptions are swallowed.
        /// </summary>
        public async Task StoreUserDataAsync(StorageMode storageMode, string value, string username)
        {
            try
            {

                if (username != null)
                {

                    if (storageMode == StorageMode.CheckedInPatientName)
                        await SecureStorage.SetAsync(DeviceInfo.Model + MyWellness.AppMode.AppType.ToString(), value);
                    else if (storageMode == StorageMode.UserCredentials)
                        await SecureStorage.SetAsync(DeviceInfo.Model + MyWellness.AppMode.AppType.ToString() + "Login", value);
                    else if (storageMode == StorageMode.ProviderCredentials)
                        await SecureStorage.SetAsync(DeviceInfo.Model + MyWellness.AppMode.AppType.ToString() + "ProLogin", value);
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Returns Reject for empty credentials, for a zero patient ID after token generation, for
        /// no Internet access, or when ErrorMessage is set. It returns NetworkIssue when the
        /// patient request fails, PendingProfile when the fetched profile looks unfinished, and
        /// Accept otherwise. A call made while IsLogging is already set falls through to the end,
        /// clears the credentials and IsLogging, and returns Reject.
        /// </summary>
        public async Task<LoginResult> OnLogin(bool Encrypted, string uid, string password)
        {
            if (!IsLogging)
            {
                IsLogging = true;
                // Runs before any check, so even a rejected attempt clears the observation tiles.
                MyWellness.VmObservationStatic.ResetAllTiles();

                UserID = uid;
                Password = password;

                // Compares the values before trimming, so only exactly empty strings are rejected
                // here.
                if (UserID == "" || Password == "")
                {
                    IsLogging = false;
                    return LoginResult.Reject;
                }
                UserID = UserID.Trim();
                Password = Password.Trim();
                // Keeps the trimmed credentials after UserID and Password are cleared on the
                // success paths.
                CurrentUserName = UserID;
                CurrentPassword = Password;

                await GenerateToken(true);

                // SelectedPatient is read right after token generation; an ID of zero rejects the
                // login.
                if (MyWellness.VMPatientStatic.SelectedPatient.PatientDemographicsID == 0)
                {
                    IsLogging = false;
                    return LoginResult.Reject;
                }

                PatientDemographicStorage patientDemographicStorage = new PatientDemographicStorage();
                // A patient already in local storage is accepted without any network call.
                PatientDemographic LocalPatient = patientDemographicStorage.GetPatientDemographic(MyWellness.VMPatientStatic.SelectedPatient.PatientDemographicsID);

                if (LocalPatient == null)
                {
                    // Only full Internet access counts; any other connectivity state rejects.
                    if (Xamarin.Essentials.Connectivity.NetworkAccess == NetworkAccess.Internet)
                    {
                        if (ErrorMessage == null)
                        {
                            var response = await MyWellness.apiClient.GetAsync($"/api/PatientDemographics/GetPatientDemographic?id={MyWellness.VMPatientStatic.SelectedPatient.PatientDemographicsID}");
                            var content = response;
                            // SelectedPatient is replaced with a blank patient before the status
                            // check, so a NetworkIssue result leaves that blank object in place.
                            MyWellness.VMPatientStatic.SelectedPatient = new PatientDemographic();
                            if (!response.IsSuccessStatusCode)
                            {
                                IsLogging = false;
                                return LoginResult.NetworkIssue;
                            }
                            else
                            {
                                try
                                {
                                    // A deserialization failure is swallowed, which leaves the
                                    // blank patient selected for the steps below.
                                    MyWellness.VMPatientStatic.SelectedPatient = (await content.Content.ReadAsStreamAsync()).DeserializeJsonFromStream<PatientDemographic>();
                                }
                                catch (Exception e)

                                { }
                            }
                            await LoadPatientData();

                            UserID = string.Empty;
                            Password = string.Empty;
                            IsLogging = false;
                            MyWellness.VMPatientStatic.ProcessDropDowns();

                            // The checks are case-sensitive substring tests. Example: Gender
                            // "Unknown" gives PendingProfile, while "Female" gives Accept because
                            // it has no capital "U".
                            if (MyWellness.VMPatientStatic.SelectedPatient.FirstName?.Contains("Pending") == true || MyWellness.VMPatientStatic.SelectedPatient.LastName?.Contains("Pending") == true || MyWellness.VMPatientStatic.SelectedPatient.Gender?.Contains("U") == true)
                                return LoginResult.PendingProfile;
                            else
                            {
                                return LoginResult.Accept;
                            }
                        }
                        else
                        {
                            IsLogging = false;
                            return LoginResult.Reject;
                        }

                    }
                    else
                    {
                        IsLogging = false;
                        return LoginResult.Reject;
                    }

                }
                else
                {
                    // This path takes the stored patient as it is and skips LoadPatientData and
                    // ProcessDropDowns.
                    MyWellness.VMPatientStatic.SelectedPatient = LocalPatient;
                    UserID = string.Empty;
                    Password = string.Empty;
                    IsLogging = false;
                    return LoginResult.Accept;
                }
            }
            UserID = string.Empty;
            Password = string.Empty;
            IsLogging = false;
            return LoginResult.Reject;
        }

        /// <summary>
        /// Builds one calendar event per schedule entry: today's date plus the entry's time,
        /// shifted by the local UTC offset, ending one month later, with one default reminder.
        /// Example: a time of 08:00 with offset +02:00 starts today at 10:00 and ends at the same
        /// time next month. A failed response does nothing. Any exception inside the loop is
        /// reported to Crashes and stops the remaining entries.
        /// </summary>
        public async Task LoadPatientVitalSchedule()
        {
            var responce = await MyWellness.apiClient.GetAsync($"/api/View_PatientAlertSchedule/{MyWellness.VMPatientStatic.SelectedPatient.PatientDemographicsID}");
            if (responce.IsSuccessStatusCode)
            {
                try
                {
                    var RPMSchedulesJson = await responce.Content.ReadAsStringAsync();
                    var schedule = (await responce.Content.ReadAsStreamAsync()).DeserializeJsonFromStream<List<RPMSchedule>>();

                    IList<Calendar> calendars = await CrossCalendars.Current.GetCalendarsAsync();

                    foreach (var item in schedule)
                    {
                        DateTime dateTime = DateTime.Now.Date + item.Time;
                        var dt = dateTime.Add(DateTimeOffset.Now.Offset);
                        var calendarEvent = new CalendarEvent
                        {
                            Name = item.TrackerName,
                            Start = dt,
                            End = dt.AddMonths(1),
                            Reminders = new List<CalendarEventReminder>
                            {
                            new CalendarEventReminder()
                            }
                        };
                        // The first calendar the device returns receives every event; a removal is
                        // attempted before each add.
                        await CrossCalendars.Current.DeleteEventAsync(calendars[0], calendarEvent);
                        await CrossCalendars.Current.AddOrUpdateEventAsync(calendars[0], calendarEvent);
                    }
                }
                catch (Exception ex)
                {
                    Dictionary<string, string> properties = new Dictionary<string, string>();
                    properties.Add("exception", "VMPracticeUser");
                    Crashes.TrackError(ex, properties);
                }
            }
        }


        /// <summary>
        /// The parameters hide the properties of the same names, so the this-qualified assignments
        /// are what GenerateTokenForProvider reads. When either value is empty, nothing happens and
        /// no HUD appears. ALDANIX opens the patient list as a modal page. VC247 and NHC247 dismiss
        /// the HUD and push the welcome screen. A null provider token shows an alert and then
        /// dismisses the HUD.
        /// </summary>
        public async Task OnLoginProvider(string UserID, string Password)
        {

            if (UserID != "" & Password != "")
            {
                this.UserID = UserID;
                this.Password = Password;
                CrossHud.Current.Show("Loading your Profile\nPlease wait...");
                await GenerateTokenForProvider();
                if (MyWellness.AppMode.AppType == AppModeType.ALDANIX)
                {
                    if (MyWellness._ProviderAuthTokenDetail.AccessToken != null)
                    {

                        await ChatInit();
                        LUMISOFT.MyWellnessPortal.My_Templates.My_Mis.CtrlProviderPatientList ctrlProviderPatientList = new CtrlProviderPatientList();
                        var patientListContainer = new ControlContainer(ctrlProviderPatientList, "My Patients");
                        await Application.Current.MainPage.Navigation.PushModalAsync(patientListContainer);

                    }
                    else
                    {

                        await Application.Current.MainPage.DisplayAlert(MyWellness.AppMode.AppName ?? "", "Invalid User Name and Password", "OK");
                        CrossHud.Current.Dismiss();
                    }
                }
                else if (MyWellness.AppMode.AppType == AppModeType.VC247 || MyWellness.AppMode.AppType == AppModeType.NHC247)
                {
                    if (MyWellness._ProviderAuthTokenDetail.AccessToken != null)
                    {
                        await ChatInit();

                        CrossHud.Current.Dismiss();

                        await Application.Current.MainPage.Navigation.PushAsync(new WelcomeScreen());
                    }
                    else
                    {
                        await Application.Current.MainPage.DisplayAlert(MyWellness.AppMode.AppName ?? "", "Invalid User Name and Password", "OK");
                        CrossHud.Current.Dismiss();
                    }
                }
            }
        }

        /// <summary>
        /// Queries with the signed-in ID from access_token and the given name. Full names are built
        /// FirstName then LastName here, the reverse of LoadPatientData. Any exception is reported
        /// to Crashes and returns null rather than an empty list.
        /// </summary>
        public async Task<ObservableCollection<ProviderPatientList>> FilterPatientList(string Name)
        {
            try
            {
                ObservableCollection<ProviderPatientList> patientLists = new ObservableCollection<ProviderPatientList>();
                var response = await MyWellness.apiClient.GetAsync(string.Format("/api/View_PatientList/GetView_PatientList_With_Visit?id={0}&PatientName={1}", MyWellness.access_token.ID, Name));
                var content = response;
                var streemData = content.Content.ReadAsStreamAsync().Result;
                patientLists = streemData.DeserializeJsonFromStream<ObservableCollection<ProviderPatientList>>();
                foreach (var item in patientLists)
                {
                    item.PatientFullName = item.FirstName + " " + item.LastName;
                }

                return patientLists;
            }
            catch (Exception ex)
            {
                Dictionary<string, string> properties = new Dictionary<string, string>();
                properties.Add("FilterPatientList", "VMPracticeUser");
                Crashes.TrackError(ex, properties);
                return null;
            }
        }

        public async Task<bool> OnLoadPatient(long PatientDemographicsID)
        {
            try
            {
                // Only an Unknown network state stops the load; other states go on to the request.
                if (Connectivity.NetworkAccess == NetworkAccess.Unknown)
                {
                    return false;
                }
                CrossHud.Current.Show();
                var response = await MyWellness.apiClient.GetAsync($"/api/PatientDemographics/GetPatientDemographic?id={PatientDemographicsID}");
                var content = response;
                MyWellness.VMPatientStatic.SelectedPatient = new PatientDemographic();
                // The blank patient assigned just above is overwritten straight away by the
                // deserialized result.
                MyWellness.VMPatientStatic.SelectedPatient = JsonConvert.DeserializeObject<PatientDemographic>(await content.Content.ReadAsStringAsync());
                // Builds the display height only when Height is non-zero. Example: Height 170 with
                // HeightUnit "cm" gives "170 cm"; a zero height leaves Patientheight unchanged.
                if (MyWellness.VMPatientStatic.SelectedPatient.Height != 0)
                {
                    MyWellness.VMPatientStatic.SelectedPatient.Patientheight = MyWellness.VMPatientStatic.SelectedPatient.Height + " " + MyWellness.VMPatientStatic.SelectedPatient.HeightUnit;
                }
                // Runs after the patient is assigned, because it derives the name and picture URL
                // from SelectedPatient, and before the observation and health loads.
                await LoadPatientData();
                MyWellness.VMPatientStatic.ProcessDropDowns();
                await MyWellness.VmObservationStatic.LoadObservations();
                await MyWellness.VMPatientHealthStatic.LoadPatientHealth();
                await MyWellness.VMPatientHealthStatic.LoadPatientHealth();
                CrossHud.Current.Dismiss();
                return true;
            }
            catch (Exception ex)
            {
                // Any failure dismisses the HUD, is reported to Crashes and returns false.
                CrossHud.Current.Dismiss();
                Dictionary<string, string> properties = new Dictionary<string, string>();
                properties.Add("OnLoadPatient", "VMPracticeUser");
                Crashes.TrackError(ex, properties);
                return false;
            }
        }

        public string CurrentUserName { get; set; }
        public string CurrentPassword { get; set; }
        /// <summary>
        /// UserID and Password carry credentials from the login methods to the token helpers.
        /// OnLogin clears them on every return after the checks; OnLoginProvider leaves them set.
        /// </summary>
        public string UserID { get; set; }
        public string Password { get; set; }

        PageHeader _ProviderResponseHeader;

        public PageHeader ProviderResponseHeader { get => _ProviderResponseHeader; set { _ProviderResponseHeader = value; OnPropertyChanged(nameof(ProviderResponseHeader)); } }

        string _SelectedDocumentTitle;


        public string SelectedDocumentTitle { get => _SelectedDocumentTitle; set { _SelectedDocumentTitle = value; OnPropertyChanged(nameof(SelectedDocumentTitle)); } }

        public System.IO.Stream bmp { get; private set; }

    }
}
