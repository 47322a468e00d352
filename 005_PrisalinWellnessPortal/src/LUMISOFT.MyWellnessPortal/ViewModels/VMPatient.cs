/*
 * Serves as the patient view model. It builds the dashboard menu and gender list when constructed,
 * derives age- and gender-based preventive care entries from the selected patient, and exposes
 * bindable properties that raise change notifications. SaveProfile and UpLoadFile post multipart
 * forms straight to the web API through the shared MyWellness.apiClient. The Post, Put and Delete
 * overloads only serialize an entity into a PatientRecordPendingRecords row in
 * MyWellness.Database. GetLocationPoint fetches places from a full URL and marks each one open or
 * closed. Several methods read and change shared objects on MyWellness rather than this instance,
 * and ProcessDropDowns must run before ProcessPreventiveCareSubitems, which the constructor
 * ensures.
 */
using LUMISOFT.MyWellnessPortal.Model;
using LUMISOFT.MyWellnessPortal.ViewModels;
using Prisalin.WellnessPortal.Extensions;
using Prisalin.WellnessPortal.MyHelper;
using Prisalin.WellnessPortal.MyInterfaces;
using Prisalin.WellnessPortal.MyModels;
using Matcha.BackgroundService;
using MvvmHelpers;
using Newtonsoft.Json;
using Plugin.Hud;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Syncfusion.SfRotator.XForms;
using Xamarin.Essentials;
using Syncfusion.SfGauge.XForms;
using Syncfusion.SfChart.XForms;
using System.Net.Http;
using System.Xml.Linq;

using Xamarin.Forms;
using System.Collections.ObjectModel;


using Syncfusion.SfCalendar.XForms;
using Syncfusion.SfSchedule.XForms;
using Syncfusion.SfComboBox.XForms;


using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Plugin.Fingerprint.Abstractions;
using Plugin.Fingerprint;



using Syncfusion.Pdf;
using Syncfusion.Compression;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Parsing;
using Plugin.Media.Abstractions;
using Plugin.Media;
using Syncfusion.SfTabView.XForms;
using FormsControls.Base;
using LUMISOFT.MyWellnessPortal.DataModel;

using Syncfusion.Cards.XForms;
using Plugin.Calendars.Abstractions;


namespace LUMISOFT.MyWellnessPortal.ViewModels
{
    /// <summary>
    /// Bindable patient state plus the upload, queueing and lookup calls that act on it; every
    /// property setter below raises OnPropertyChanged so bound views refresh.
    /// </summary>
    public class VMPatient : BaseViewModel
    {
        /// <summary>
        /// Backing fields for the bindable collections; the collections are replaced whole by
        /// ProcessDropDowns rather than only edited in place.
        /// </summary>
        private ObservableCollection<CountryList> _Countries;
        private ObservableCollection<string> _GenderItems;
        private ObservableCollection<DashBoard> _DashBoardList;

        /// <summary>
        /// Raw profile image bytes; SaveProfile reads this property from
        /// MyWellness.VMPatientStatic, not from the instance the method is called on.
        /// </summary>
        public byte[] ImageBytes { get; set; }




        /// <summary>
        /// Stamps the shared selected patient, serializes it as JSON and posts it together with
        /// ImageBytes as one multipart form. Exceptions from the post reach the caller, and the
        /// response is not inspected.
        /// </summary>
        public async Task SaveProfile()
        {

            // ByteArrayContent rejects a null array, so ImageBytes must already be set; a null
            // array throws here, before the HUD is shown.
            ByteArrayContent ProfileImageContent = new ByteArrayContent(MyWellness.VMPatientStatic.ImageBytes);


            // Both timestamps are taken in UTC, and the patient is recorded as its own last
            // updater through its PatientDemographicsID.
            MyWellness.VMPatientStatic.SelectedPatient.LastAccess = DateTime.Now.ToUniversalTime();
            MyWellness.VMPatientStatic.SelectedPatient.LastUpdateDate = DateTime.Now.ToUniversalTime();
            MyWellness.VMPatientStatic.SelectedPatient.LastUpdatedBy = MyWellness.VMPatientStatic.SelectedPatient.PatientDemographicsID;
            // The full name is built surname first, so LastName "Doe" and FirstName "Ann" give
            // "Doe Ann".
            MyWellness.VMPatientStatic.SelectedPatient.PatientFullName = MyWellness.VMPatientStatic.SelectedPatient.LastName + " " + MyWellness.VMPatientStatic.SelectedPatient.FirstName;


            CrossHud.Current.Show("Saving your profile\nPlease wait...");
            MultipartFormDataContent form = new MultipartFormDataContent();
            // PictureURL is set before serialization so that the JSON part sent below already
            // carries the image address built from the patient ID.
            MyWellness.VMPatientStatic.SelectedPatient.PictureURL = MyWellness.WebURI + "/api/PatientDemographics/GetProfileImage?PatientDemographicsID=" + MyWellness.VMPatientStatic.SelectedPatient.PatientDemographicsID.ToString();
            StringContent s = new StringContent(JsonConvert.SerializeObject(MyWellness.VMPatientStatic.SelectedPatient), Encoding.UTF8, "application/json");

            // The JSON part is added without a form field name; only the image part is named.
            form.Add(s);

            // The image part is named "file" and given the patient ID plus ".jpg" as its file
            // name, e.g. ID 42 gives "42.jpg".
            form.Add(ProfileImageContent, "file", MyWellness.VMPatientStatic.SelectedPatient.PatientDemographicsID.ToString() + ".jpg");
            // The finally block closes the progress HUD whether the post succeeds or throws.
            try
            {
                var a = await MyWellness.apiClient.Post(MyWellness.WebURI + "/api/PatientDemographics/UpdatePatientProfile", form);
            }
            finally
            {
                CrossHud.Current.Dismiss();
            }
        }

        /// <summary>
        /// Posts one document as a multipart form: the DocumentsSchema as a JSON part plus the file
        /// bytes in a part named "file". Only an HTTP 200 updates the shared lists; other statuses
        /// are returned unchanged, and any exception becomes a 501 NotImplemented response, so
        /// callers must check StatusCode instead of catching.
        /// </summary>
        public async Task<HttpResponseMessage> UpLoadFile(GalleryFile file, byte[] FilePath, DocumentsSchema documentsSchema)
        {
            try
            {
                var streamInText = JsonConvert.SerializeObject(documentsSchema);
                String URl = MyWellness.WebURI + "/api/UploadData/UploadFile";

                MultipartFormDataContent form = new MultipartFormDataContent();
                var json = JsonConvert.SerializeObject(documentsSchema);
                StringContent s = new StringContent(json, Encoding.UTF8, "application/json");

                form.Add(s);
                ByteArrayContent reportContent = new ByteArrayContent(FilePath);

                // The uploaded file name is DocumentId followed directly by DocumentExtention,
                // with nothing added between them.
                form.Add(reportContent, "file", documentsSchema.DocumentId.ToString() + documentsSchema.DocumentExtention);
                // A new AppHttpClient replaces the shared MyWellness.apiClient before posting, so
                // later callers of apiClient use this new instance.
                MyWellness.apiClient = new AppHttpClient();


                var response = await MyWellness.apiClient.Post(URl, form);

                // The body is read synchronously through Result and kept in a local variable.
                var result = response.Content.ReadAsStringAsync().Result;

                // On success the schema joins the shared document list and the gallery file leaves
                // the picker's media, so a successful file is no longer offered for upload.
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    MyWellness.VMPatientHealthStatic.DocumentDetailList.Add(documentsSchema);
                    MyWellness.VMMultImagePickerStatic.Media.Remove(file);
                }

                return response;
            }
            catch (Exception x)
            {
                return new HttpResponseMessage() { StatusCode = System.Net.HttpStatusCode.NotImplemented };
            }
        }

        /// <summary>
        /// Nothing is sent over the network here; the entity is serialized to JSON and stored as a
        /// pending POST row in the local database. ID must be non-null, because ID.Value throws
        /// InvalidOperationException when it has no value.
        /// </summary>
        public async Task Post(int EventID, Object Entity, Guid? ID, string EntityName)
        {
            string myItemsJson = JsonConvert.SerializeObject(Entity);
            MyWellness.Database.CreateItem(new DataModel.PatientRecordPendingRecords
            {
                ExternalID = EventID,
                AppID = ID.Value,
                Data = myItemsJson,
                EntityName = EntityName,
                EntryMode = "POST"
            });
        }

        /// <summary>
        /// Returns the places listed by a full URL, each marked open or closed, or null when
        /// MyWellness.MyLocation is null or any step throws. The HUD shows Message while working
        /// and is dismissed on every return path.
        /// </summary>
        public async Task<List<LocationPoint>> GetLocationPoint(string Message, string URL)
        {


            try
            {
                CrossHud.Current.Show("Getting " + Message + ".\nPlease wait...");
                // The position returned here is kept only in a local; the branch below tests
                // MyWellness.MyLocation instead.
                var CurrentLocation = await Prisalin.WellnessPortal.Extensions.CurrentLocation.GetCurrentPosition();

                if (MyWellness.MyLocation != null)
                {
                    // The URL is requested as given, without the client's base address, and the
                    // body is deserialized as a PharmacyLocation whose results list is returned.
                    var response_AppId = await MyWellness.apiClient.GetWithoutBaseAddressAsync(URL);
                    var applications_stream = await response_AppId.Content.ReadAsStreamAsync();
                    var SearchResult = applications_stream.DeserializeJsonFromStream<PharmacyLocation>();
                    foreach (LocationPoint row in SearchResult.results)
                    {
                        // Phone numbers are not part of this response, so each row starts with the
                        // placeholder "Loading...".
                        row.PhoneNumber = "Loading...";

                        // Open status comes from opening_hours: missing hours or open_now other
                        // than true give "Closed" in red, and only open_now true gives "Open" in
                        // green.
                        if (row.opening_hours == null)
                        {
                            row.IsOpen = Color.Red;
                            row.OpenStatus = "Closed";

                        }
                        else if (row.opening_hours.open_now == true)
                        {
                            row.OpenStatus = "Open";
                            row.IsOpen = Color.Green;
                        }
                        else
                        {
                            row.OpenStatus = "Closed";
                            row.IsOpen = Color.Red;
                        }

                    }

                    CrossHud.Current.Dismiss();
                    return SearchResult.results;
                }
                else
                {
                    // With no stored location, the method returns null without making the request.
                    CrossHud.Current.Dismiss();
                    return null;
                }

            }
            catch (Exception x)
            {
                // A null return therefore means either no location or a failure; callers cannot
                // tell the two apart.
                CrossHud.Current.Dismiss();
                return null;
            }
        }




        /// <summary>
        /// Queues a pending PUT row for the entity in the local database through CreateItem; ID
        /// must have a value.
        /// </summary>
        public async Task Put(long externalID, Object Entity, Guid? ID, string EntityName)
        {
            string myItemsJson = JsonConvert.SerializeObject(Entity);
            MyWellness.Database.CreateItem(new PatientRecordPendingRecords
            {
                ExternalID = externalID,
                AppID = ID.Value,
                Data = myItemsJson,
                EntityName = EntityName,
                EntryMode = "PUT"
            });
        }

        /// <summary>
        /// Queues a pending DELETE row; unlike Put and the first Post, it writes through
        /// InsertOrUpdate rather than CreateItem. ID must have a value.
        /// </summary>
        public async Task Delete(long externalID, Object Entity, Guid? ID, string EntityName)
        {
            string myItemsJson = JsonConvert.SerializeObject(Entity);
            MyWellness.Database.InsertOrUpdate(new PatientRecordPendingRecords
            {
                ExternalID = externalID,
                AppID = ID.Value,
                Data = myItemsJson,
                EntityName = EntityName,
                EntryMode = "DELETE"
            });
        }

        /// <summary>
        /// Queues a document for later upload: the row carries TableName "Document" and uses the
        /// UploadFile API path as its EntityName, the same path UpLoadFile posts to directly.
        /// </summary>
        public async Task Post(DocumentsSchema Entity, Guid? ID)
        {
            string myItemsJson = JsonConvert.SerializeObject(Entity);
            MyWellness.Database.CreateItem(new PatientRecordPendingRecords
            {
                TableName = "Document",
                AppID = ID.Value,
                Data = myItemsJson,
                EntityName = "/api/UploadData/UploadFile",
                EntryMode = "POST"
            });
        }
        /// <summary>
        /// Queues an observation as a pending POST through InsertOrUpdate, then converts the
        /// entity's dates to local time. The JSON is captured before any conversion, so the queued
        /// data keeps the original date values while the caller's object is left in local time.
        /// </summary>
        public async Task Post(int EventID,LUMISOFT.MyWellnessPortal.Model.PatientObservation Entity, Guid? ID, string EntityName)
        {
            string myItemsJson = JsonConvert.SerializeObject(Entity);
            try
            {
                // Any exception from the database write is caught and ignored, so the date
                // conversion below still runs and the caller sees no error.
                MyWellness.Database.InsertOrUpdate(new PatientRecordPendingRecords
                {
                    ExternalID = EventID,
                    AppID = ID.Value,
                    Data = myItemsJson,
                    EntityName = EntityName,
                    EntryMode = "POST"
                });
                Entity.ReadingDate =  Entity.ReadingDate.ToLocalTime();
            }
            catch (Exception x)
            {

            }
        // These conversions run after the JSON was built, so they change only the in-memory entity
        // the caller holds.
        Entity.LastUpdateDateTime = Entity.LastUpdateDateTime.ToLocalTime();
            Entity.ReadingDate = Entity.ReadingDate.ToLocalTime();
        }
        public ObservableCollection<CountryList> Countries
        {
            get { return _Countries; }
            set
            {
                _Countries = value; OnPropertyChanged();
            }
        }

        /// <summary>
        /// Rebuilds the gender list and the two-level dashboard menu from fixed values, replacing
        /// both collections so bound views receive a property change. Each top-level entry's ItemID
        /// identifies it, while child ItemIDs only number the entries inside their own parent.
        /// </summary>
        public void ProcessDropDowns()
        {


            // Fresh collections are assigned first, so a second call starts empty instead of
            // appending duplicates.
            DashBoardList = new ObservableCollection<DashBoard>();
            GenderItems = new ObservableCollection<string>();


            GenderItems.Add("Male");
            GenderItems.Add("Female");


            // Entry 11 starts with an empty Items collection; ProcessPreventiveCareSubitems finds
            // it by ItemID 11 and fills it from the patient's gender and age.
            DashBoardList.Add(new DashBoard() { ItemID = 11, ItemName = "My Preventive Care", Items = new ObservableCollection<DashBoard>() });



            DashBoardList.Add(new DashBoard()
            {
                ItemID = 1,
                ItemName = "My Profile",
                Items = new ObservableCollection<DashBoard>()
            {
                new DashBoard() { ItemID =1, ItemName = "My Devices"},
                new DashBoard() { ItemID = 2 , ItemName = "My Chart" },
                new DashBoard() { ItemID = 3, ItemName = "My QR Code" }
            }


            });
            DashBoardList.Add(new DashBoard()
            {
                ItemID = 2,
                ItemName = "My Appointments",
                Items = new ObservableCollection<DashBoard>()
            {
                new DashBoard() { ItemID =1, ItemName = "My Doctors" },
                new DashBoard() { ItemID = 2 , ItemName = "My e-Consults"}
            }


            });
            // This entry and "My Clinical Notes" both use ItemID 12, so a FirstOrDefault lookup on
            // 12 returns this one; neither sets Items here.
            DashBoardList.Add(new DashBoard() { ItemID = 12, ItemName = "My Alerts" });


            DashBoardList.Add(new DashBoard()
            {
                ItemID = 3,
                ItemName = "My Health Information",
                Items = new ObservableCollection<DashBoard>()
                {
                new DashBoard() { ItemID =1, ItemName = "My Allergies" },
                new DashBoard() { ItemID = 2 , ItemName = "My Problems" },
                new DashBoard() { ItemID = 3, ItemName = "My Medications" }
                }


            });

            DashBoardList.Add(new DashBoard()
            {
                ItemID = 6,
                ItemName = "My Biometrics",
                Items = new ObservableCollection<DashBoard>()
                {
                new DashBoard() { ItemID =1, ItemName = "My Blood Pressure" },
                new DashBoard() { ItemID = 2 , ItemName = "My Temperature"},
                new DashBoard() { ItemID = 4, ItemName = "My Heart Rate" },
                new DashBoard() { ItemID = 5, ItemName = "My Respiratory Rate" },
                new DashBoard() { ItemID = 6, ItemName = "My Body Weight" }
                }


            });


            // Within this group "My Pathology" and "My Misc" share child ItemID 6, so a child
            // lookup by ID alone cannot separate them.
            DashBoardList.Add(new DashBoard()
            {
                ItemID = 9,
                ItemName = "My Lab",
                Items = new ObservableCollection<DashBoard>()
                {
                new DashBoard() { ItemID =1, ItemName = "My Chemistry" },
                new DashBoard() { ItemID = 2 , ItemName = "My Hematology" },
                 new DashBoard() { ItemID = 3, ItemName = "My Microbiology" },
                new DashBoard() { ItemID = 4, ItemName = "My Coagulation" },
                new DashBoard() { ItemID = 5, ItemName = "My Immunization" },
                new DashBoard() { ItemID = 6, ItemName = "My Pathology" },
                new DashBoard() { ItemID = 6, ItemName = "My Misc" }
                }


            });


            DashBoardList.Add(new DashBoard()
            {
                ItemID = 4,
                ItemName = "My Diagnostic Result",
                Items = new ObservableCollection<DashBoard>()
                {
                new DashBoard() { ItemID =1, ItemName = "My Radiology" },
                new DashBoard() { ItemID = 2 , ItemName = "My Cardiology" },
                 new DashBoard() { ItemID = 3, ItemName = "My Surgical" },
                new DashBoard() { ItemID = 4, ItemName = "My Others" },
                new DashBoard() { ItemID = 5, ItemName = "My Consults" },
                new DashBoard() { ItemID = 6, ItemName = "My Hospital" }
    
            }


            });

            DashBoardList.Add(new DashBoard() { ItemID = 12, ItemName = "My Clinical Notes" });

            DashBoardList.Add(new DashBoard()
            {
                ItemID = 5,
                ItemName = "My Health Education",
                Items = new ObservableCollection<DashBoard>()
                {
                new DashBoard() { ItemID =1, ItemName = "My Summary" },
                new DashBoard() { ItemID = 2 , ItemName = "My Internet"},
                 new DashBoard() { ItemID = 3, ItemName = "My Multimedia" }


    }


            });

            DashBoardList.Add(new DashBoard()
            {
                ItemID = 7,
                ItemName = "My Health Risk",
                Items = new ObservableCollection<DashBoard>()
                {
                new DashBoard() { ItemID =1, ItemName = "My Cardiac Risk" },
                new DashBoard() { ItemID = 2 , ItemName = "My Diabetic Risk" }

    }


            });



            DashBoardList.Add(new DashBoard()
            {
                ItemID = 10,
                ItemName = "My Health Management",
                Items = new ObservableCollection<DashBoard>()
                {
                new DashBoard() { ItemID =1, ItemName = "My Diabetes" },
                new DashBoard() { ItemID = 2 , ItemName = "My Hypertension" }

                }


            });


            DashBoardList.Add(new DashBoard()
            {
                ItemID = 8,
                ItemName = "My Communication",
                Items = new ObservableCollection<DashBoard>()
                {
                new DashBoard() { ItemID =1, ItemName = "My Inbox Items" },
                new DashBoard() { ItemID = 3, ItemName = "My Sent Items" }

                }


            });


        }

        public ObservableCollection<string> GenderItems
        {
            get { return _GenderItems; }
            set
            {
                _GenderItems = value; OnPropertyChanged();
            }
        }


        public ObservableCollection<DashBoard> DashBoardList
        {
            get { return _DashBoardList; }
            set
            {
                _DashBoardList = value; OnPropertyChanged();
            }
        }


        /// <summary>
        /// Selected blood group and gender are held as DropDownItem collections, each starting
        /// empty rather than null.
        /// </summary>
        private ObservableCollection<DropDownItem> _SelectedBloodGroup = new ObservableCollection<DropDownItem>();
        public ObservableCollection<DropDownItem> SelectedBloodGroup
        {
            get => _SelectedBloodGroup;
            set
            {
                _SelectedBloodGroup = value; OnPropertyChanged();
            }
        }

        /// <summary>
        /// Starts as an empty geocode result, so bindings read default values instead of a null
        /// object.
        /// </summary>
        private GeoCodeLocation.Result _ActiveLocationAddress = new GeoCodeLocation.Result();
        public GeoCodeLocation.Result ActiveLocationAddress
        {
            get => _ActiveLocationAddress;
            set
            {
                _ActiveLocationAddress = value; OnPropertyChanged();
            }
        }

        private ObservableCollection<DropDownItem> _SelectedGender = new ObservableCollection<DropDownItem>();
        public ObservableCollection<DropDownItem> SelectedGender
        {
            get => _SelectedGender;
            set
            {
                _SelectedGender = value; OnPropertyChanged();
            }
        }
        /// <summary>
        /// Plain auto-property: replacing the list raises no change notification, unlike the
        /// properties with backing fields.
        /// </summary>
        public ObservableCollection<DropDownItem> LanguageList { get; set; } = new ObservableCollection<DropDownItem>();


        private ConditionalOption _SelectedHeight = new ConditionalOption();



        public SymptomsCheck symptomsCheck { get; set; }

        /// <summary>
        /// Starts as an empty PatientDemographic, so SelectedPatient is never null until something
        /// assigns null to it.
        /// </summary>
        private LUMISOFT.MyWellnessPortal.Model.PatientDemographic _SelectedPatient = new LUMISOFT.MyWellnessPortal.Model.PatientDemographic();
        /// <summary>
        /// IsLogging starts true and IsLoading starts false.
        /// </summary>
        private bool _IsLogging = true;
        private bool _IsLoading = false;


        public string SelectedFileExtention { get; set; }

        public List<AppointmentDateSlots> ProviderAppointmentDateSlots { get; set; }











        /// <summary>
        /// Builds the menu during construction so that DashBoardList already holds entry 11 when
        /// ProcessPreventiveCareSubitems runs.
        /// </summary>
        public VMPatient()
        {
            ProcessDropDowns();
        }



        private ImageSource _PatientProfilesImage;
        public ImageSource PatientProfilesImage
        {
            get => _PatientProfilesImage;
            set
            {
                _PatientProfilesImage = value; OnPropertyChanged();
            }
        }

        private ObservableCollection<View> _myItemsSource;
        public ObservableCollection<View> MyItemsSource
        {
            get => _myItemsSource;
            set
            {
                _myItemsSource = value; OnPropertyChanged();
            }
        }






        private string _SelectedPreferedLanguage;
        public string SelectedPreferedLanguage
        {
            get => _SelectedPreferedLanguage;
            set
            {
                _SelectedPreferedLanguage = value; OnPropertyChanged();
            }
        }


        public bool UserCreated { get; set; } = false;


        public ConditionalOption SelectedHeight
        {
            get => _SelectedHeight;
            set
            {
                _SelectedHeight = value; OnPropertyChanged();
            }
        }






        /// <summary>
        /// The setter passes the property name explicitly, which raises the same notification as
        /// the parameterless calls elsewhere.
        /// </summary>
        public LUMISOFT.MyWellnessPortal.Model.PatientDemographic SelectedPatient
        {
            get => _SelectedPatient;
            set
            {
                _SelectedPatient = value; OnPropertyChanged("SelectedPatient");
            }
        }
        private string _SelectedEmploymentStatusList;
        public string SelectedEmploymentStatusList
        {
            get => _SelectedEmploymentStatusList;
            set
            {
                _SelectedEmploymentStatusList = value; OnPropertyChanged();
            }
        }

        /// <summary>
        /// Points at dashboard entry 11 once ProcessPreventiveCareSubitems has run; its Items are
        /// the screenings offered to the patient.
        /// </summary>
        public DashBoard PreventiveCareItems { get; set; }


        //task to get a users preventive care options
        public async Task ProcessPreventiveCareSubitems()
        {
            // Without a birth date no age can be computed, so the entry is left as it was.
            if (SelectedPatient.DOB == null)
            {
                return;
            }
            try
            {
                // If DashBoardList has no entry 11, this yields null and the next access to Items
                // throws; the catch below rethrows it unchanged.
                PreventiveCareItems = DashBoardList.FirstOrDefault(en => en.ItemID == 11);

                var Gender = SelectedPatient.Gender;
                // Age is the difference in calendar years only, so someone born in December counts
                // a year older from January of the same year, e.g. born in year Y, checked early
                // in year Y+40, gives 40.
                var Age = DateTime.Now.Year - SelectedPatient.DOB.Value.Year;
                //Give all the age for immunization and birth related stuff
                PreventiveCareItems.Items.Clear();

                // Only the exact value "M" takes this branch; "F", null or any other value takes
                // the female list.
                if (Gender == "M")
                {
                    PreventiveCareItems.Items.Add(new DashBoard() { ItemID = 1, ItemName = "Immunization", Items = null, BackgroundColor = Color.FromHex("#08436D"), ImageSource = "MyImmunization" });
                    // Both bounds are inclusive, so a man aged 40 through 75 also gets
                    // ProstateScreening; every patient gets Immunization.
                    if (Age >= 40 && Age <= 75)
                    {
                        PreventiveCareItems.Items.Add(new DashBoard() { ItemID = 6, ItemName = "ProstateScreening", Items = null, BackgroundColor = Color.FromHex("#CDDC39"), ImageSource = "ProstateScreening" });
                    }

                }
                else
                {
                    // For this branch a patient aged 55 gets Immunization, Mammography (40–70),
                    // Colonoscopy (50–75) and PapSmear (21–65), but not Osteoporosis (60–70).
                    PreventiveCareItems.Items.Add(new DashBoard() { ItemID = 1, ItemName = "Immunization", Items = null, BackgroundColor = Color.FromHex("#08436D"), ImageSource = "MyImmunization" });
                    if (Age >= 40 && Age <= 70)
                    {
                        PreventiveCareItems.Items.Add(new DashBoard() { ItemID = 2, ItemName = "Mammography", Items = null, BackgroundColor = Color.FromHex("#D5503F"), ImageSource = "Mammography" });
                    }
                    ////Mammography40-70
                    if (Age >= 50 && Age <= 75)
                    {
                        PreventiveCareItems.Items.Add(new DashBoard() { ItemID = 3, ItemName = "Colonoscopy", Items = null, BackgroundColor = Color.FromHex("#83489C"), ImageSource = "Colonoscopy" });
                    }
                    //Colonoscopy50-75
                    if (Age >= 21 && Age <= 65)
                    {
                        PreventiveCareItems.Items.Add(new DashBoard() { ItemID = 4, ItemName = "PapSmear", BackgroundColor = Color.FromHex("#59983D"), Items = null, ImageSource = "PapSmear" });
                    }
                    //PapSmear21-65
                    if (Age >= 60 && Age <= 70)
                    {
                        PreventiveCareItems.Items.Add(new DashBoard() { ItemID = 5, ItemName = "Osteoporosis", BackgroundColor = Color.FromHex("#DC911A"), Items = null, ImageSource = "Osteoporosis" });
                    }
                    //Osteoporosis60-70
                }



            }
            catch (Exception)
            {
                // Rethrows with the original stack trace, so any failure reaches the caller.
                throw;
            }

        }
        /// <summary>
        /// Defaults to true; the setter raises the change notification so bound views refresh.
        /// </summary>
        public bool IsLogging
        {
            get => _IsLogging;
            set
            {
                _IsLogging = value; OnPropertyChanged();
            }
        }
        public bool IsLoading
        {
            get => _IsLoading;
            set
            {
                _IsLoading = value; OnPropertyChanged();
            }
        }

        public string ErrorMessage { get; set; }










        /// <summary>
        /// Sets form-data disposition headers on the given StreamContent and returns the same
        /// instance. Both the field name "files" and the file name are wrapped in literal quotes,
        /// e.g. "scan.pdf" becomes "\"scan.pdf\"" in the header.
        /// </summary>
        private StreamContent CreateFileContent(StreamContent fileContent, string fileName, string contentType)
        {
            fileContent.Headers.ContentDisposition = new System.Net.Http.Headers.ContentDispositionHeaderValue("form-data") { Name = "\"files\"", FileName = "\"" + fileName + "\"" };
            // The content type string is passed through unchanged, so it must be a valid media
            // type or the header constructor throws.
            fileContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(contentType);

            return fileContent;
        }

        /// <summary>
        /// Plain auto-property holding a profile stream.
        /// </summary>
        public Stream ProfileStream { get; set; }
    }



}
