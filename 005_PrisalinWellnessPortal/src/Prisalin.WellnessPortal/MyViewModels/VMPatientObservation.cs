/*
 * Drives the data-entry pages for a patient's vitals, lab results, screening tests, lifestyle
 * status and history records, from opening the form to storing what was entered. Add or Edit
 * records the kind of record and the transaction mode in this view model's properties, then pushes
 * a VitalDataEntry page that holds the object to fill in. SaveCommand later gets the page's
 * SfDataForm and validates it. Save then branches on the stored kind and mode. Vitals and lab
 * readings are queued in the local database through Post, while history and lifestyle records go
 * through MyWellness.VMPatientStatic; the shared static view models are updated and the page is
 * popped. Add or Edit must run on the same instance before Save, because Save only reads the state
 * they leave behind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Prisalin.WellnessPortal.Enums;
using Prisalin.WellnessPortal.MyModels;
using Prisalin.WellnessPortal.MyModels.DataEntry;
using Prisalin.WellnessPortal.MyViews;
using Prisalin.WellnessPortal.MyViews.My_Vitals;
using LUMISOFT.MyWellnessPortal;
using LUMISOFT.MyWellnessPortal.Model;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Extensions;
using Syncfusion.XForms.DataForm;
using Xamarin.Forms;
using static Prisalin.WellnessPortal.MyViewModels.VMBodyWeight;
using DevicePlatform = Xamarin.Essentials.DevicePlatform;
using MvvmHelpers;
using Newtonsoft.Json;
using Xamarin.Essentials;
using LUMISOFT.MyWellnessPortal.DataModel;

namespace Prisalin.WellnessPortal.MyViewModels
{
    /// <summary>
    /// Holds the state of one entry session: which kind of record is being entered, whether it is
    /// added, edited or deleted, and the attribute that describes that kind. Save reads these, so
    /// they must be set by Add or Edit first.
    /// </summary>
    public class VMPatientObservation : BaseViewModel
    {
        /// <summary>
        /// Set to Add by Add and to Edit by Edit. Save uses it to choose between inserting,
        /// updating and deleting for the history-style records, and it decides whether the
        /// screening tests and recreational drug entries are saved at all.
        /// </summary>
        public TransactionMode ActiveTransactionMode { get; set; }

        /// <summary>
        /// A new Command is built on every read of this property, so bindings that read it twice
        /// get two separate command objects. The command parameter must be a BindingModelType; it
        /// goes straight to Add, which opens the matching entry page.
        /// </summary>
        public ICommand AddCommand
        {
            get
            {
                return new Command<BindingModelType>((x) =>
                {
                    Add(x);
                });
            }
        }
     

        /// <summary>
        /// The command parameter is ignored. Cancel clears the active attribute and observation and
        /// pops the current page without saving anything.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                return new Command((x) =>
                {
                    Cancel();
                });
            }
        }

        /// <summary>
        /// Starts as an empty PatientObservation, so ActivePatientObservation is not null until
        /// Cancel sets it to null.
        /// </summary>
        PatientObservation _ActivePatientObservation = new PatientObservation();
        /// <summary>
        /// SaveCommand is built once here, unlike AddCommand and CancelCommand, which are rebuilt
        /// on every read. Its parameter is passed to Save as the form to validate.
        /// </summary>
        public VMPatientObservation()
        {
            SaveCommand = new Command(Save);
        }

        /// <summary>
        /// Builds a new list on every call, so callers can change the result without affecting
        /// later calls. It holds eight entries, in the order the dropdown shows them.
        /// </summary>
        public List<string> GetBloodGroupList()
        {
            var BloodGroupList = new List<string>();
            BloodGroupList.Add("O+");
            BloodGroupList.Add("O-");
            BloodGroupList.Add("A+");
            BloodGroupList.Add("A-");
            BloodGroupList.Add("B+");
            BloodGroupList.Add("B-");
            BloodGroupList.Add("AB+");
            BloodGroupList.Add("AB-");
            return BloodGroupList;
        }

        /// <summary>
        /// Builds a new list of 44 display names in alphabetical order on every call. The entries
        /// are plain strings, with no codes attached.
        /// </summary>
        public List<string> GetLanguageList()
        {
            var LanguageList = new List<string>();
            LanguageList.Add("Arabic");
            LanguageList.Add("Bulgarian");
            LanguageList.Add("Catalan");
            LanguageList.Add("Chinese Simplified");
            LanguageList.Add("Chinese Traditional");
            LanguageList.Add("Czech");
            LanguageList.Add("Danish");
            LanguageList.Add("Dutch");
            LanguageList.Add("English");
            LanguageList.Add("Estonian");
            LanguageList.Add("Finnish");
            LanguageList.Add("French");
            LanguageList.Add("German");
            LanguageList.Add("Greek");
            LanguageList.Add("Haitian Creole");
            LanguageList.Add("Hebrew");
            LanguageList.Add("Hindi");
            LanguageList.Add("Hmong Daw");
            LanguageList.Add("Hungarian");
            LanguageList.Add("Indonesian");
            LanguageList.Add("Italian");
            LanguageList.Add("Japanese");
            LanguageList.Add("Klingon");
            LanguageList.Add("Klingon (pIqaD)");
            LanguageList.Add("Korean");
            LanguageList.Add("Latvian");
            LanguageList.Add("Lithuanian");
            LanguageList.Add("Malay");
            LanguageList.Add("Maltese");
            LanguageList.Add("Norwegian");
            LanguageList.Add("Persian");
            LanguageList.Add("Polish");
            LanguageList.Add("Portuguese");
            LanguageList.Add("Romanian");
            LanguageList.Add("Russian");
            LanguageList.Add("Slovak");
            LanguageList.Add("Slovenian");
            LanguageList.Add("Spanish");
            LanguageList.Add("Swedish");
            LanguageList.Add("Thai");
            LanguageList.Add("Turkish");
            LanguageList.Add("Ukrainian");
            LanguageList.Add("Urdu");
            LanguageList.Add("Vietnamese");
            LanguageList.Add("Welsh");
            return LanguageList;
        }

        /// <summary>
        /// Builds a new list of seven vaccine names on each call. Save's Immunization branch
        /// compares VaccineName against existing records when it checks for duplicates, so the
        /// spelling a user picks from here is what that check sees.
        /// </summary>
        public List<string> GetVaccineList()
        {
            var VaccineList = new List<string>();
            VaccineList.Add("Hepatitis A");
            VaccineList.Add("Hepatitis B");
            VaccineList.Add("Influenza");
            VaccineList.Add("Meningococcal");
            VaccineList.Add("Measles, Mumps, and Rubella");
            VaccineList.Add("Pneumococcal");
            VaccineList.Add("Zoster");
            return VaccineList;
        }

        /// <summary>
        /// Each item pairs a running DocumentTypeID from 1 to 8 with a display label in
        /// SubGroupName and a code string in ExternalID. A new list is built on every call.
        /// </summary>
        public List<DropDownItem> GetSmokingStatus()
        {
            List<DropDownItem> SmokingStatus = new List<DropDownItem>();
            // ExternalID is kept as a string, so each code is stored exactly as written, with no
            // numeric conversion or range limit.
            SmokingStatus.Add(new DropDownItem() { DocumentTypeID = 1, SubGroupName = "Former smoker", ExternalID = "8517006" });
            SmokingStatus.Add(new DropDownItem() { DocumentTypeID = 2, SubGroupName = "Smoker, current status unknown", ExternalID = "77176002" });
            SmokingStatus.Add(new DropDownItem() { DocumentTypeID = 3, SubGroupName = "Never smoker", ExternalID = "266919005" });
            SmokingStatus.Add(new DropDownItem() { DocumentTypeID = 4, SubGroupName = "Unknown if ever smoked", ExternalID = "266927001" });
            SmokingStatus.Add(new DropDownItem() { DocumentTypeID = 5, SubGroupName = "Current every day smoker", ExternalID = "449868002" });
            SmokingStatus.Add(new DropDownItem() { DocumentTypeID = 6, SubGroupName = "Current some day smoker", ExternalID = "428041000124106" });
            SmokingStatus.Add(new DropDownItem() { DocumentTypeID = 7, SubGroupName = "Light tobacco smoker", ExternalID = "428061000124105" });
            SmokingStatus.Add(new DropDownItem() { DocumentTypeID = 8, SubGroupName = "Heavy tobacco smoker", ExternalID = "428071000124103" });
            return SmokingStatus;
        }

        /// <summary>
        /// The command parameter is expected to be the page's SfDataForm. Save casts it with 'as',
        /// so any other object gives null, and that null makes the Validate call throw.
        /// </summary>
        public Command SaveCommand { get; set; }

        /// <summary>
        /// Set by Add and Edit, then read by Save to pick which branch handles the form's
        /// DataObject. It also tells apart the cases that share one Save branch, such as EyeExam
        /// and FootExam, or the five screening tests.
        /// </summary>
        public BindingModelType ActiveBindingModelType { get; set; }

        /// <summary>
        /// Read from the BindingModelType enum member by Add and Edit. Add takes Unit from it to
        /// pre-fill new vital readings, and Cancel sets it to null.
        /// </summary>
        public BiometricInfoAttribute ActiveBiometricInfoAttribute { get; set; }

        /// <summary>
        /// Raises a property-changed notification on every assignment, even when the same object is
        /// assigned again, so bound views refresh. Cancel sets it to null, so bindings must allow a
        /// null value.
        /// </summary>
        public PatientObservation ActivePatientObservation
        {
            get => _ActivePatientObservation;
            set
            {
                _ActivePatientObservation = value;
                OnPropertyChanged(nameof(ActivePatientObservation));
            }
        }


        /// <summary>
        /// Pops the top page from the main page's navigation stack. Every Save branch that finishes
        /// ends here, which returns the user to the page that opened the entry form.
        /// </summary>
        async Task Close()
        {
            await Application.Current.MainPage.Navigation.PopAsync();
        }

        private void StoreIntoHealthKit(BindingModelType bindingModelType, PatientObservation patientObservation)
        {
        }

        /// <summary>
        /// Queues a reading in the local database instead of sending it over the network. The
        /// returned task is already complete, and the result is true unless the database insert or
        /// the time conversions throw.
        /// </summary>
        public async Task<bool> Post(PatientObservation patientObservation)
        {
            // Serialization happens before the conversion to local time below, so the queued JSON
            // keeps the UTC ReadingDate that Save set. This call is outside the try block, so a
            // failure here reaches the caller as an exception instead of a false result.
            var jString = JsonConvert.SerializeObject(patientObservation);
            try
            {
                // The reading is stored as a pending POST for the PatientObservations entity, with
                // its ResourceTypeID as ExternalID and the serialized object as Data. Whether a
                // row with the same keys is replaced depends on InsertOrUpdate.
                MyWellness.Database.InsertOrUpdate(new PatientRecordPendingRecords()
                {
                    ExternalID = patientObservation.ResourceTypeID,
                    AppID = patientObservation.AppID,
                    Data = jString,
                    EntityName = "PatientObservations",
                    EntryMode = "POST"
                });

                // After serializing, the in-memory object is switched back to local time so the
                // lists it is added to show the user's clock. For example, a ReadingDate of 12:30
                // UTC on a device at UTC+2 becomes 14:30 local here, while the stored JSON keeps
                // 12:30 UTC.
                patientObservation.LastUpdateDateTime = patientObservation.LastUpdateDateTime.ToLocalTime();
                patientObservation.ReadingDate = patientObservation.ReadingDate.ToLocalTime();
                // Task.FromResult gives a finished task, so awaiting it adds no delay. The async
                // signature only lets callers use await.
                return await Task.FromResult(true);
            }
            catch (Exception)
            {
                // On any exception from the insert or the time conversions, Save's caller sees
                // false and the page stays open with nothing added to the shared lists.
                return await Task.FromResult(false);
            }

        }

        //Save model Data Entered by Patient
        public async void Save(object dataForm)
        {

            // The data form is both validated here and read for its DataObject in every branch
            // below, so a null parameter fails at the Validate call.
            SfDataForm sfdataform = dataForm as SfDataForm;
            bool isValid = sfdataform.Validate();
            // If validation fails, the method does nothing more: nothing is saved and the page
            // stays open so the user can correct the fields.
            if (isValid)
            {
                DateTime currentDate;
                // The branch is chosen by ActiveBindingModelType, which Add or Edit set. A kind
                // with no case here, such as DiabeticRisk, saves nothing and leaves the page open.
                switch (this.ActiveBindingModelType)
                {
                    case BindingModelType.Activity:
                        {
                            // The cast with 'as' gives null when the form holds another type, and
                            // the next line would then throw. Each branch below relies on Add or
                            // Edit having pushed the matching object type.
                            var activity = (dataForm as SfDataForm).DataObject as PatientObservation;

                            currentDate = activity.ReadingDate.Date;
                            // The date is written to a string and parsed back with the same
                            // pattern and the current culture. The result is the same calendar day
                            // at midnight, with DateTimeKind Unspecified.
                            currentDate = DateTime.ParseExact(currentDate.ToString("dd/MM/yyyy"), "dd/MM/yyyy", null);
                            // The cast throws when ReadingTime is null. ToUniversalTime treats the
                            // Unspecified value as local time, so 14:30 entered on a device at
                            // UTC+2 is stored as 12:30 UTC.
                            activity.ReadingDate = (currentDate + ((DateTime)activity.ReadingTime).TimeOfDay).ToUniversalTime();

                            // When Post returns false, the reading is not added to any list and
                            // the page stays open. By the time Post returns true, it has switched
                            // ReadingDate back to local time.
                            var postResult = await Post(activity);
                            if (postResult)
                            {
                                // Inserting at index 0 keeps the newest reading first in the
                                // shared activity list.
                                MyWellness.VmObservationStatic.PatientActivity.Insert(0, activity);

                                // CurrentPatientActivity gets a new object that copies only the
                                // value, date, patient, resource type and AppID. It is a separate
                                // object from the one added to the list, so later changes to one
                                // do not reach the other.
                                MyWellness.VmObservationStatic.CurrentPatientActivity = new PatientObservation()
                                {
                                    Value1 = activity.Value1,
                                    ReadingDate = activity.ReadingDate,
                                    PatientDemographicsID = activity.PatientDemographicsID,
                                    ResourceTypeID = activity.ResourceTypeID,
                                    AppID = activity.AppID,
                                };

                                await Close();
                            }
                        }
                        break;
                    case BindingModelType.BloodGlucose:
                        {
                            // The glucose form holds a PatientBloodGlucose, which Add and Edit
                            // create with a true constructor argument. Its Meal and Medication
                            // fields are packed into ExtensionData before the reading is queued.
                            var glucose = (dataForm as SfDataForm).DataObject as PatientBloodGlucose;
                            // The JSON is built with single-quoted names and values, which
                            // Newtonsoft's JObject.Parse accepts when the string is read back
                            // after saving. Meal and Medication are inserted as they stand, with
                            // no escaping.
                            glucose.ExtensionData = "{'Meal':'" + glucose.Meal + "','Medication':'" + glucose.Medication + "'}";
                            // On Android only the date is kept: midnight local is converted to
                            // UTC, so at UTC+5:30 it becomes 18:30 UTC on the previous day. On
                            // other platforms the time of day is added first, and a null
                            // ReadingTime throws on .Value.
                            if (DeviceInfo.Platform == DevicePlatform.Android)
                                glucose.ReadingDate = DateTime.ParseExact(glucose.ReadingDate.Date.ToString("dd/MM/yyyy"), "dd/MM/yyyy", null).ToUniversalTime();
                            else
                                glucose.ReadingDate = (glucose.ReadingDate.Date + glucose.ReadingTime.Value.TimeOfDay).ToUniversalTime();

                            // Post serializes the glucose object with its ExtensionData and UTC
                            // date. It then switches the object's dates to local time before
                            // returning.
                            var postResult = await Post(glucose);
                            if (postResult)
                            {
                                // The stored ExtensionData is parsed back into a JObject so the
                                // conversion below can read the Meal and Medication values.
                                var json = JObject.Parse(glucose.ExtensionData);

                                // The conversion builds the observation that the glucose list
                                // shows, from the queued reading and its parsed extension fields.
                                var observation = await MyWellness.VmObservationStatic.ConvertObservationIntoGlucose(glucose, json);

                                // Calling ToLocalTime on a value whose DateTimeKind is already
                                // Local leaves it unchanged, so this only affects a UTC or
                                // Unspecified date returned by the conversion.
                                observation.ReadingDate = observation.ReadingDate.ToLocalTime();

                                // Glucose readings are added at the end of the list, unlike most
                                // vitals, which are inserted at the front.
                                MyWellness.VmObservationStatic.BloodGlucose.Add(observation);
                                MyWellness.VmObservationStatic.CurrentBloodGlucose = observation;

                                StoreIntoHealthKit(BindingModelType.BloodGlucose, observation);

                                await Close();
                            }
                        }
                        break;
                    case BindingModelType.BodyWeight:
                        {
                            var bodyweight = (dataForm as SfDataForm).DataObject as PatientObservation;
                            // The saved moment is the form's date plus the form's time, taken as
                            // device-local and converted to UTC. A null ReadingTime throws here,
                            // before anything is queued.
                            bodyweight.ReadingDate = (bodyweight.ReadingDate.Date + bodyweight.ReadingTime.Value.TimeOfDay).ToUniversalTime();
                            var postResult = await Post(bodyweight);
                            if (postResult)
                            {
                                // The reading goes to the front of VmObservationStatic.BodyWeight,
                                // while the current value is set on a different static view model,
                                // VMBodyWeightStatic.
                                MyWellness.VmObservationStatic.BodyWeight.Insert(0, bodyweight);
                                // CurrentBodyWeight gets a copy with selected fields, not the list
                                // entry itself, so the list and the current value are separate
                                // objects.
                                MyWellness.VMBodyWeightStatic.CurrentBodyWeight = new PatientObservation()
                                {
                                    Value1 = bodyweight.Value1,
                                    ReadingDate = bodyweight.ReadingDate,
                                    PatientDemographicsID = bodyweight.PatientDemographicsID,
                                    ResourceTypeID = bodyweight.ResourceTypeID,
                                    AppID = bodyweight.AppID,
                                };
                                // Called after CurrentBodyWeight is set, so whatever
                                // OnUpdateBodyWeight does sees the new reading.
                                MyWellness.VMBodyWeightStatic.OnUpdateBodyWeight();
                                await Close();
                            }
                        }
                        break;
                    case BindingModelType.HeartRate:
                        {
                            var heartRate = (dataForm as SfDataForm).DataObject as PatientObservation;
                            // Same date-and-time merge as the other vitals. The object is queued
                            // by Post, which returns it with local time, before it is inserted at
                            // the front of the heart-rate list.
                            heartRate.ReadingDate = (heartRate.ReadingDate.Date + heartRate.ReadingTime.Value.TimeOfDay).ToUniversalTime();
                            var postResult = await Post(heartRate);
                            if (postResult)
                            {
                                MyWellness.VmObservationStatic.HeartRate.Insert(0, heartRate);
                                // The current heart rate is a copy with Value1 only. Blood
                                // pressure below is the one vital that also copies Value2.
                                MyWellness.VmObservationStatic.CurrentHeartRate = new PatientObservation()
                                {
                                    Value1 = heartRate.Value1,
                                    ReadingDate = heartRate.ReadingDate,
                                    PatientDemographicsID = heartRate.PatientDemographicsID,
                                    ResourceTypeID = heartRate.ResourceTypeID,
                                    AppID = heartRate.AppID,
                                };

                                StoreIntoHealthKit(BindingModelType.HeartRate, heartRate);
                                await Close();
                            }
                        }
                        break;
                    case BindingModelType.BloodPressure:
                        {
                            var bloodPressure = (dataForm as SfDataForm).DataObject as PatientObservation;
                            // Blood pressure follows the same queue-then-update pattern as the
                            // other vitals, using ResourceTypeID 5 from the object that Add or
                            // Edit created.
                            bloodPressure.ReadingDate = (bloodPressure.ReadingDate.Date + bloodPressure.ReadingTime.Value.TimeOfDay).ToUniversalTime();
                            var postResult = await Post(bloodPressure);
                            if (postResult)
                            {

                                MyWellness.VmObservationStatic.BloodPressure.Insert(0, bloodPressure);

                                // Value2 is copied along with Value1 because a blood pressure
                                // reading carries two numbers. A copy without Value2 would show
                                // only half the reading.
                                MyWellness.VmObservationStatic.CurrentBloodPressure = new PatientObservation()
                                {
                                    Value1 = bloodPressure.Value1,
                                    Value2 = bloodPressure.Value2,
                                    ReadingDate = bloodPressure.ReadingDate,
                                    PatientDemographicsID = bloodPressure.PatientDemographicsID,
                                    ResourceTypeID = bloodPressure.ResourceTypeID,
                                    AppID = bloodPressure.AppID,
                                };

                                StoreIntoHealthKit(BindingModelType.BloodPressure, bloodPressure);
                                await Close();
                            }
                        }
                        break;
                    case BindingModelType.Temperature:
                        {
                            var temp = (dataForm as SfDataForm).DataObject as PatientObservation;
                            // Temperature uses the same date merge and queueing, and then updates
                            // the front of the temperature list and CurrentTemperature.
                            temp.ReadingDate = (temp.ReadingDate.Date + temp.ReadingTime.Value.TimeOfDay).ToUniversalTime();
                            var postResult = await Post(temp);
                            if (postResult)
                            {
                                MyWellness.VmObservationStatic.Temperature.Insert(0, temp);
                                MyWellness.VmObservationStatic.CurrentTemperature = new PatientObservation()
                                {
                                    Value1 = temp.Value1,
                                    ReadingDate = temp.ReadingDate,
                                    PatientDemographicsID = temp.PatientDemographicsID,
                                    ResourceTypeID = temp.ResourceTypeID,
                                    AppID = temp.AppID,
                                };
                                StoreIntoHealthKit(BindingModelType.Temperature, temp);

                                await Close();
                            }
                        }
                        break;
                    case BindingModelType.RespiratoryRate:
                        {
                            var resp = (dataForm as SfDataForm).DataObject as PatientObservation;
                            // Respiratory rate follows the same steps, using ResourceTypeID 3 from
                            // the object created by Add or Edit.
                            resp.ReadingDate = (resp.ReadingDate.Date + resp.ReadingTime.Value.TimeOfDay).ToUniversalTime();
                            var postResult = await Post(resp);
                            if (postResult)
                            {
                                MyWellness.VmObservationStatic.RespiratoryRate.Insert(0, resp);
                                MyWellness.VmObservationStatic.CurrentRespiratoryRate = new PatientObservation()
                                {
                                    Value1 = resp.Value1,
                                    ReadingDate = resp.ReadingDate,
                                    PatientDemographicsID = resp.PatientDemographicsID,
                                    ResourceTypeID = resp.ResourceTypeID,
                                    AppID = resp.AppID,
                                };

                                StoreIntoHealthKit(BindingModelType.RespiratoryRate, resp);

                                await Close();
                            }
                        }
                        break;

                    case BindingModelType.CardiacRisk:
                        {
                            // The cardiac-risk entry is queued like a vital, but it is not added
                            // to any list; only CurrentCardiacRisk changes.
                            var DataFormModel = (dataForm as SfDataForm).DataObject as PatientObservation;
                            DataFormModel.ReadingDate = (DataFormModel.ReadingDate.Date + DataFormModel.ReadingTime.Value.TimeOfDay).ToUniversalTime();
                            var postResult = await Post(DataFormModel);
                            if (postResult)
                            {
                                // The saved object itself becomes the current value, not a copy,
                                // so later changes to it show wherever CurrentCardiacRisk is
                                // bound.
                                MyWellness.VmObservationStatic.CurrentCardiacRisk= DataFormModel;
                                await Close();
                            }
                        }
                        break;
                    case BindingModelType.SugarControl:
                        {
                            // The hemoglobin form holds a PatientHemoglobin created with a true
                            // constructor argument. Its NextDue value is carried in ExtensionData
                            // as a string.
                            var hemoglobin = (dataForm as SfDataForm).DataObject as PatientHemoglobin;
                            hemoglobin.ReadingDate = (hemoglobin.ReadingDate.Date + hemoglobin.ReadingTime.Value.TimeOfDay).ToUniversalTime();
                            // ExtensionData is built first from the NextDue entered on the form,
                            // and is rebuilt below only if the value crosses the threshold.
                            hemoglobin.ExtensionData = "{'NextDue':'" + hemoglobin.NextDue.ToString() + "'}";
                            // Only values strictly above 7.5 change NextDue: 7.5 keeps the form's
                            // date, while 7.6 sets it to three months after the current local
                            // time. The ExtensionData string is then rebuilt so the queued data
                            // matches.
                            if (hemoglobin.Value1 > 7.5m)
                            {
                                hemoglobin.NextDue = DateTime.Now.AddMonths(3);
                                hemoglobin.ExtensionData = "{'NextDue':'" + hemoglobin.NextDue.ToString() + "'}";
                            }
                            // The queued JSON includes the final NextDue string and the UTC
                            // reading date. On failure the page stays open and the list is
                            // unchanged.
                            var postResult = await Post(hemoglobin);
                            if (postResult)
                            {
                                // The conversion receives the same extension fields that were
                                // queued, parsed back from the single-quoted JSON string.
                                var json = JObject.Parse(hemoglobin.ExtensionData);
                                var observation = await MyWellness.VmObservationStatic.ConvertObservationIntoHemoglobin(hemoglobin, json);
                                observation.ReadingDate = observation.ReadingDate.ToLocalTime();
                                // Hemoglobin readings are appended at the end of SugarControl, and
                                // the same object becomes CurrentHemoglobin.
                                MyWellness.VmObservationStatic.SugarControl.Add(observation);
                                MyWellness.VmObservationStatic.CurrentHemoglobin = observation;
                                await Close();
                            }

                        }
                        break;
                    case BindingModelType.EyeExam:
                    case BindingModelType.FootExam:
                        {
                            // EyeExam and FootExam share this branch because both forms hold a
                            // PatientTest. They differ only in the ResourceTypeID set when the
                            // object was created and in which current value is updated below.
                            var eyeTest = (dataForm as SfDataForm).DataObject as PatientTest;
                            // DoneBy is written with JsonConvert.ToString and a single-quote
                            // delimiter, which escapes quotes inside the name. The '+ ""' turns a
                            // null DoneBy into an empty string first. Findings and NextDue are
                            // inserted as they stand.
                            eyeTest.ExtensionData = "{'DoneBy':" + JsonConvert.ToString(eyeTest.DoneBy + "", '\'') + ",'Findings':'" + eyeTest.Findings + "','NextDue':'" + eyeTest.NextDue.ToString() + "'}";
                            // As with glucose, Android keeps only the date as local midnight
                            // converted to UTC, while other platforms add ReadingTime, which must
                            // not be null.
                            if (DeviceInfo.Platform == DevicePlatform.Android)
                                eyeTest.ReadingDate = DateTime.ParseExact(eyeTest.ReadingDate.Date.ToString("dd/MM/yyyy"), "dd/MM/yyyy", null).ToUniversalTime();
                            else
                                eyeTest.ReadingDate = (eyeTest.ReadingDate.Date + eyeTest.ReadingTime.Value.TimeOfDay).ToUniversalTime();

                            var postResult = await Post(eyeTest);

                            if (postResult)
                            {
                                var json = JObject.Parse(eyeTest.ExtensionData);
                                var observation = await MyWellness.VmObservationStatic.ConvertObservationIntoTest(eyeTest, json);
                                observation.ReadingDate = observation.ReadingDate.ToLocalTime();

                                // ActiveBindingModelType decides which current value gets the
                                // converted observation. Both kinds go through the same conversion
                                // and closing steps.
                                if (ActiveBindingModelType == BindingModelType.EyeExam)
                                {
                                    MyWellness.VmObservationStatic.CurrentEyeExam = observation;
                                    
                                }
                                else if (ActiveBindingModelType == BindingModelType.FootExam)
                                {
                                    MyWellness.VmObservationStatic.CurrentFootExam = observation;
                                }
                                await Close();
                            }
                        }
                        break;
                    case BindingModelType.KidneyDisease:
                        {
                            // Kidney results carry three lab values, which are written into
                            // single-quoted JSON in ExtensionData before queueing.
                            var kidneyDisease = (dataForm as SfDataForm).DataObject as KidneyDisease;
                            // Each value goes through ToString with the current culture. A null
                            // value, if the types allow it, gives an empty string, since string
                            // concatenation treats null as empty.
                            kidneyDisease.ExtensionData = "{'MicroalbuminUrine':'" + kidneyDisease.MicroalbuminUrine.ToString() + "','UrineCreatinine':'" + kidneyDisease.UrineCreatinine.ToString() + "','MicroalbCreatRatio':'" + kidneyDisease.MicroalbCreatRatio.ToString() + "'}";
                            // Same platform split for the date as the glucose and exam branches.
                            if (DeviceInfo.Platform == DevicePlatform.Android)
                                kidneyDisease.ReadingDate = DateTime.ParseExact(kidneyDisease.ReadingDate.Date.ToString("dd/MM/yyyy"), "dd/MM/yyyy", null).ToUniversalTime();
                            else
                                kidneyDisease.ReadingDate = (kidneyDisease.ReadingDate.Date + kidneyDisease.ReadingTime.Value.TimeOfDay).ToUniversalTime();

                            var postResult = await Post(kidneyDisease);

                            if (postResult)
                            {
                                // Unlike the glucose and exam branches, the conversion takes only
                                // the object; ExtensionData is not parsed back here.
                                var observation = await MyWellness.VmObservationStatic.ConvertObservationIntoKidneyDisease(kidneyDisease);

                                observation.ReadingDate = observation.ReadingDate.ToLocalTime();

                                MyWellness.VmObservationStatic.CurrentKidneyDesease = observation;

                                await Close();
                            }
                        }
                        break;
                    case BindingModelType.Problem:
                        {
                            // History records such as problems are not queued through Post. They
                            // are inserted, updated or deleted through VMPatientStatic by
                            // transaction mode, and the page closes whatever the mode.
                            var problem = (dataForm as SfDataForm).DataObject as Problem;
                            if (ActiveTransactionMode == TransactionMode.Add)
                            {
                                // The duplicate check compares Description exactly, so case or
                                // spacing differences count as new problems. When a match exists,
                                // nothing is inserted or sent, but the page still closes as if
                                // saved.
                                var dup = MyWellness.VMPatientHealthStatic.PatientHealth.Problem.FirstOrDefault(en => en.Description == problem.Description);
                                if (dup == null)
                                {
                                    if (ActiveTransactionMode == TransactionMode.Add)
                                    {
                                        MyWellness.VMPatientHealthStatic.PatientHealth.Problem.Insert(0, problem);
                                    }
                                    // The local insert comes before the remote call, so the list
                                    // shows the new problem even if the call fails.
                                    await MyWellness.VMPatientStatic.Post(5, problem, problem.AppID, "Problems");
                                }
                            }
                            else if (ActiveTransactionMode == TransactionMode.Edit)
                            {
                                // Edit sends the changed object by ProblemID. The list is not
                                // touched because the form edits the same object that the list
                                // holds, as passed in through Edit.
                                await MyWellness.VMPatientStatic.Put(problem.ProblemID, problem, problem.AppID, "Problems");
                            }
                            else if (ActiveTransactionMode == TransactionMode.Delete)
                            {
                                // The problem is removed from the local list before the remote
                                // delete is awaited. If that call fails, the local list no longer
                                // matches what is stored remotely.
                                MyWellness.VMPatientHealthStatic.PatientHealth.Problem.Remove(problem);
                                await MyWellness.VMPatientStatic.Delete(problem.ProblemID, problem, problem.AppID, "Problems");
                            }
                            await Close();
                        }
                        break;
                    case BindingModelType.Allergy:
                        {
                            // Allergies follow the same add, edit and delete pattern as problems,
                            // keyed by AllergyID and checked for duplicates by AllergyName.
                            var allergy = (dataForm as SfDataForm).DataObject as Allergy;
                            if (ActiveTransactionMode == TransactionMode.Add)
                            {
                                // An exact AllergyName match blocks the add. The user gets no
                                // message, and the page closes anyway.
                                var dup = MyWellness.VMPatientHealthStatic.PatientHealth.Allergy.FirstOrDefault(en => en.AllergyName == allergy.AllergyName);
                                if (dup == null)
                                {
                                    if (ActiveTransactionMode == TransactionMode.Add)
                                    {
                                        MyWellness.VMPatientHealthStatic.PatientHealth.Allergy.Insert(0, allergy);
                                    }
                                    await MyWellness.VMPatientStatic.Post(5, allergy, allergy.AppID, "Allergies");
                                }
                            }
                            else if (ActiveTransactionMode == TransactionMode.Edit)
                            {
                                await MyWellness.VMPatientStatic.Put(allergy.AllergyID, allergy, allergy.AppID, "Allergies");
                            }
                            else if (ActiveTransactionMode == TransactionMode.Delete)
                            {
                                MyWellness.VMPatientHealthStatic.PatientHealth.Allergy.Remove(allergy);
                                await MyWellness.VMPatientStatic.Delete(allergy.AllergyID, allergy, allergy.AppID, "Allergies");
                            }
                            await Close();
                        }
                        break;
                    case BindingModelType.Medication:
                        {
                            // Medications use the same add, edit and delete pattern, with
                            // duplicates found by an exact DrugBrandName match and updates keyed
                            // by MedicationID.
                            var medication = (dataForm as SfDataForm).DataObject as Medication;
                            if (ActiveTransactionMode == TransactionMode.Add)
                            {

                                var x = MyWellness.VMPatientHealthStatic.PatientHealth.Medication.FirstOrDefault(en => en.DrugBrandName == medication.DrugBrandName);

                                if (x == null)
                                {
                                    MyWellness.VMPatientHealthStatic.PatientHealth.Medication.Insert(0, medication);

                                    await MyWellness.VMPatientStatic.Post(5, medication, medication.AppID, "Medications");
                                    // LastModifiedDate is set only after the post, so the posted
                                    // object carries whatever value it had before. DateTime.Now is
                                    // already local time, so ToLocalTime leaves it unchanged.
                                    medication.LastModifiedDate = DateTime.Now.ToLocalTime();
                                }
                            }
                            else if (ActiveTransactionMode == TransactionMode.Edit)
                            {
                                // On edit, the time is set to UTC before the Put so the sent
                                // object carries a UTC modification time.
                                medication.LastModifiedDate = DateTime.Now.ToUniversalTime();
                                await MyWellness.VMPatientStatic.Put(medication.MedicationID, medication, medication.AppID, "Medications");

                            }
                            else if (ActiveTransactionMode == TransactionMode.Delete)
                            {
                                MyWellness.VMPatientHealthStatic.PatientHealth.Medication.Remove(medication);
                                await MyWellness.VMPatientStatic.Delete(medication.MedicationID, medication, medication.AppID, "Medications");
                            }

                            // This runs for every mode, including a duplicate add that did
                            // nothing. After an edit it replaces the UTC time sent above with
                            // local time on the in-memory object.
                            medication.LastModifiedDate = DateTime.Now.ToLocalTime();

                            await Close();
                        }
                        break;
                    case BindingModelType.SurgicalHx:
                        {
                            // Surgical history handles only Add and Edit. Add skips the duplicate
                            // check, so the same entry can be inserted and posted twice.
                            var surgical = (dataForm as SfDataForm).DataObject as PatientSurgical;
                            if (ActiveTransactionMode == TransactionMode.Add)
                            {
                                MyWellness.VMPatientHealthStatic.PatientHealth.PatientSurgical.Insert(0, surgical);
                                await MyWellness.VMPatientStatic.Post(5, surgical, surgical.AppID, "PatientSurgicals");
                            }
                            else if (ActiveTransactionMode == TransactionMode.Edit)
                            {
                                await MyWellness.VMPatientStatic.Put(surgical.SurgicalID, surgical, surgical.AppID, "PatientSurgicals");
                            }
                            await Close();
                        }
                        break;
                    case BindingModelType.FamilyHx:
                        {
                            // Family history is checked for duplicates by an exact ICDDescription
                            // match and updated by FamilyIllnessID.
                            var familyHx = (dataForm as SfDataForm).DataObject as PatientFamilyIllness;
                            if (ActiveTransactionMode == TransactionMode.Add)
                            {
                                // As in the other history branches, a duplicate leaves the list
                                // unchanged and sends nothing, but the page still closes.
                                var x = MyWellness.VMPatientHealthStatic.PatientHealth.PatientFamilyIllness.FirstOrDefault(en => en.ICDDescription == familyHx.ICDDescription);

                                if (x == null)
                                {
                                    MyWellness.VMPatientHealthStatic.PatientHealth.PatientFamilyIllness.Insert(0, familyHx);

                                    await MyWellness.VMPatientStatic.Post(5, familyHx, familyHx.AppID, "PatientFamilyIllnesses");
                                    familyHx.CreationDate = DateTime.Now.ToLocalTime();
                                }
                            }
                            else if (ActiveTransactionMode == TransactionMode.Edit)
                            {
                                // CreationDate is switched to UTC for the Put and back to local
                                // time afterwards, so the list shows local time while the sent
                                // object carries UTC.
                                familyHx.CreationDate = DateTime.Now.ToUniversalTime();

                                await MyWellness.VMPatientStatic.Put(familyHx.FamilyIllnessID, familyHx, familyHx.AppID, "PatientFamilyIllnesses");

                                familyHx.CreationDate = DateTime.Now.ToLocalTime();
                            }


                            await Close();
                        }
                        break;
                    case BindingModelType.Demographics:
                        {
                            // Demographics are saved only in Edit mode; in any other mode the page
                            // just closes. Add has no case that opens a demographics form.
                            var demographics = (dataForm as SfDataForm).DataObject as PatientDemographic;
                            if (ActiveTransactionMode == TransactionMode.Edit)
                            {
                                demographics.LastUpdateDate = DateTime.Now.ToUniversalTime();
                                // The full name is built surname first with a single space, so
                                // LastName "Doe" and FirstName "Ann" give "Doe Ann".
                                demographics.PatientFullName = $"{demographics.LastName} {demographics.FirstName}";
                                // A new Guid is passed in the AppID position on every save,
                                // instead of an ID read from the record.
                                await MyWellness.VMPatientStatic.Put(demographics.PatientDemographicsID, demographics, Guid.NewGuid(), "PatientDemographics");
                            }
                            await Close();
                        }
                        break;
                    case BindingModelType.Insurance:
                        {
                            // Insurance ignores the transaction mode: every valid save inserts the
                            // record at the front of the list and posts it, with a fresh Guid as
                            // the AppID.
                            var insurance = (dataForm as SfDataForm).DataObject as PatientInsurance;
                            MyWellness.VMPatientHealthStatic.PatientHealth.PatientInsurance.Insert(0, insurance);
                            await MyWellness.VMPatientStatic.Post(5, insurance, Guid.NewGuid(), "PatientInsurances");
                            await Close();
                        }
                        break;
                    case BindingModelType.Immunization:
                        {
                            // Immunizations are checked for duplicates by an exact VaccineName
                            // match on add and updated by PatientImmunizationID on edit. Delete
                            // mode only closes the page.
                            var immunization = (dataForm as SfDataForm).DataObject as ImmunizationPatient;
                            if (ActiveTransactionMode == TransactionMode.Add)
                            {
                                var dup = MyWellness.VMPatientHealthStatic.PatientHealth.ImmunizationPatient.FirstOrDefault(en => en.VaccineName == immunization.VaccineName);
                                if (dup == null)
                                {
                                    if (ActiveTransactionMode == TransactionMode.Add)
                                    {
                                        MyWellness.VMPatientHealthStatic.PatientHealth.ImmunizationPatient.Insert(0, immunization);
                                    }
                                    await MyWellness.VMPatientStatic.Post(5, immunization, immunization.AppID, "ImmunizationPatients");
                                }
                            }
                            else if (ActiveTransactionMode == TransactionMode.Edit)
                            {
                                await MyWellness.VMPatientStatic.Put(immunization.PatientImmunizationID, immunization, immunization.AppID, "ImmunizationPatients");
                            }
                            await Close();
                        }
                        break;
                    case BindingModelType.Mammography:
                    case BindingModelType.Colonoscopy:
                    case BindingModelType.PapSmear:
                    case BindingModelType.Osteoporosis:
                    case BindingModelType.ProstateScreening:
                        {
                            // The five screening tests share one PatientTest form. They differ
                            // only in the ResourceTypeID that Add set, from 13 to 17, and in which
                            // current value is updated below.
                            var test = (dataForm as SfDataForm).DataObject as PatientTest;
                            // Only Add mode saves anything; in Edit or Delete mode the page closes
                            // with nothing sent.
                            if (ActiveTransactionMode == TransactionMode.Add)
                            {
                                // Same ExtensionData layout as the eye and foot exams, with DoneBy
                                // escaped for single-quoted JSON and the other fields inserted as
                                // they stand.
                                test.ExtensionData = "{'DoneBy':" + JsonConvert.ToString(test.DoneBy + "", '\'') + ",'Findings':'" + test.Findings + "','NextDue':'" + test.NextDue.ToString() + "'}";
                                if (DeviceInfo.Platform == DevicePlatform.Android)
                                    test.ReadingDate = DateTime.ParseExact(test.ReadingDate.Date.ToString("dd/MM/yyyy"), "dd/MM/yyyy", null).ToUniversalTime();
                                else
                                    test.ReadingDate = (test.ReadingDate.Date + test.ReadingTime.Value.TimeOfDay).ToUniversalTime();

                                // ActiveBindingModelType selects the current value to replace,
                                // while the list and the post below are the same for all five
                                // kinds.
                                if (ActiveBindingModelType == BindingModelType.Mammography)
                                    MyWellness.VmObservationStatic.CurrentMammography = test;
                                else if (ActiveBindingModelType == BindingModelType.PapSmear)
                                    MyWellness.VmObservationStatic.CurrentPapSmear = test;
                                else if (ActiveBindingModelType == BindingModelType.Osteoporosis)
                                    MyWellness.VmObservationStatic.CurrentOsteoporosis = test;
                                else if (ActiveBindingModelType == BindingModelType.ProstateScreening)
                                    MyWellness.VmObservationStatic.CurrentProstateScreening = test;
                                else if (ActiveBindingModelType == BindingModelType.Colonoscopy)
                                    MyWellness.VmObservationStatic.CurrentColonoscopy = test;


                                // The test is added to the shared list before the post is awaited,
                                // with its ReadingDate still in UTC, because nothing here converts
                                // it back to local time.
                                MyWellness.VmObservationStatic.PatientTestList.Add(test);

                                // Screening tests are posted through VMPatientStatic to
                                // PatientObservations instead of being queued with Post. The
                                // result is not checked, and the page closes either way.
                                await MyWellness.VMPatientStatic.Post(5, test, test.AppID, "PatientObservations");

                            }

                            await Close();
                        }
                        break;
                    case BindingModelType.SmokingStatus:
                        {
                            // Lifestyle status entries are stored as a whole: the object is
                            // serialized into its own ExtensionData and then posted, whatever the
                            // transaction mode.
                            var smokingStatus = (dataForm as SfDataForm).DataObject as SmokingStatus;
                            // The exact string "Never smoked" clears every quantity and duration
                            // field, so stale values from an earlier answer are not serialized.
                            // Any other status keeps what the form holds.
                            if (smokingStatus.SmokeStatus == "Never smoked")
                            {
                                smokingStatus.Duration = null;
                                smokingStatus.Qty = null;
                                smokingStatus.Unit = null;
                                smokingStatus.QtyUnit = null;
                                smokingStatus.DurationUnit = null;
                            }
                            // Serializing after the fields are cleared means ExtensionData
                            // reflects the cleaned object. The same object then becomes the
                            // current smoking status.
                            smokingStatus.ExtensionData = JsonConvert.SerializeObject(smokingStatus);
                            MyWellness.VmObservationStatic.CurrentSmokingStatus = smokingStatus;
                            await MyWellness.VMPatientStatic.Post(5, smokingStatus, smokingStatus.AppID, "PatientObservations");
                            await Close();
                        }
                        break;
                    case BindingModelType.AlcoholStatus:
                        {
                            // Alcohol follows the smoking pattern, with "Never consumed" as the
                            // exact status that clears the unit, duration and usage fields.
                            var alcoholStatus = (dataForm as SfDataForm).DataObject as Alcohol;
                            if (alcoholStatus.AlcoholStatus == "Never consumed")
                            {
                                alcoholStatus.Unit = null;
                                alcoholStatus.DurationUnit = null;
                                alcoholStatus.Duration = null;
                                alcoholStatus.Usage = null;
                            }
                            alcoholStatus.ExtensionData = JsonConvert.SerializeObject(alcoholStatus);
                            MyWellness.VmObservationStatic.CurrentAlcoholStatus = alcoholStatus;
                            await MyWellness.VMPatientStatic.Post(5, alcoholStatus, alcoholStatus.AppID, "PatientObservations");
                            await Close();
                        }
                        break;
                    case BindingModelType.ExerciseStatus:
                        {
                            // Exercise entries have no field clearing; the whole object is
                            // serialized into ExtensionData, becomes the current value and is
                            // posted.
                            var exerciseStatus = (dataForm as SfDataForm).DataObject as Excercise;
                            exerciseStatus.ExtensionData = JsonConvert.SerializeObject(exerciseStatus);
                            MyWellness.VmObservationStatic.CurrentExcerciseStatus = exerciseStatus;
                            await MyWellness.VMPatientStatic.Post(5, exerciseStatus, exerciseStatus.AppID, "PatientObservations");
                            await Close();
                        }
                        break;
                    case BindingModelType.DrugSubstance:
                        {
                            // ExtensionData is filled before the mode check, so it is set even in
                            // Delete mode, when nothing is saved or posted.
                            var drugSubstanceStatus = (dataForm as SfDataForm).DataObject as RecreationalDrug;
                            drugSubstanceStatus.ExtensionData = JsonConvert.SerializeObject(drugSubstanceStatus);
                            // Add and Edit both use Post instead of Put, so an edit is sent the
                            // same way as a new entry.
                            if (ActiveTransactionMode == TransactionMode.Add || ActiveTransactionMode == TransactionMode.Edit)
                            {
                                MyWellness.VmObservationStatic.CurrentDrugStatus = drugSubstanceStatus;
                                await MyWellness.VMPatientStatic.Post(5, drugSubstanceStatus, drugSubstanceStatus.AppID, "PatientObservations");
                            }
                            await Close();
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// async void, so nothing can await it, and an exception from the pop cannot reach the
        /// caller. The two properties are cleared before the page is popped.
        /// </summary>
        public async void Cancel()
        {
            ActiveBiometricInfoAttribute = null;
            ActivePatientObservation = null;
            await Close();

        }


        /// <summary>
        /// Sets the session state that Save reads, then pushes an entry page for the given kind.
        /// The state is set even when no case matches, such as for Insurance, Immunization or the
        /// screening tests, in which case no page opens.
        /// </summary>
        public async void Edit(BindingModelType bindingModelType, object EditObject)
        {
            // The mode must be set before the page opens, because Save runs later from that page
            // and reads it.
            ActiveTransactionMode = TransactionMode.Edit;
            ActiveBiometricInfoAttribute = bindingModelType.GetAttribute<BiometricInfoAttribute>();
            ActiveBindingModelType = bindingModelType;


            // The first constructor argument of VitalDataEntry differs between cases, and its
            // meaning is defined by VitalDataEntry.
            switch (bindingModelType)
            {
                // For the history and lifestyle kinds in the cases down to SurgicalHx, EditObject
                // itself is handed to the form. Save's Edit branches can then update the same
                // object the lists already hold.
                case BindingModelType.DrugSubstance:
                    await Application.Current.MainPage.Navigation.PushAsync(new VitalDataEntry(5, bindingModelType, EditObject));
                    break;
                case BindingModelType.ExerciseStatus:
                    await Application.Current.MainPage.Navigation.PushAsync(new VitalDataEntry(5, bindingModelType, EditObject));
                    break;
                case BindingModelType.AlcoholStatus:
                    await Application.Current.MainPage.Navigation.PushAsync(new VitalDataEntry(5, bindingModelType, EditObject));
                    break;
                case BindingModelType.SmokingStatus:
                    await Application.Current.MainPage.Navigation.PushAsync(new VitalDataEntry(5, bindingModelType, EditObject));
                    break;
                case BindingModelType.Demographics:
                    await Application.Current.MainPage.Navigation.PushAsync(new VitalDataEntry(5, bindingModelType, EditObject));
                    break;
                case BindingModelType.Medication:
                    await Application.Current.MainPage.Navigation.PushAsync(new VitalDataEntry(5, bindingModelType, EditObject));
                    break;
                case BindingModelType.FamilyHx:
                    await Application.Current.MainPage.Navigation.PushAsync(new VitalDataEntry(5, bindingModelType, EditObject));
                    break;
                case BindingModelType.Allergy:
                    await Application.Current.MainPage.Navigation.PushAsync(new VitalDataEntry(5, bindingModelType, EditObject));
                    break;
                case BindingModelType.Problem:
                    await Application.Current.MainPage.Navigation.PushAsync(new VitalDataEntry(5, bindingModelType, EditObject));
                    break;
                case BindingModelType.SurgicalHx:
                    await Application.Current.MainPage.Navigation.PushAsync(new VitalDataEntry(5, bindingModelType, EditObject));
                    break;
                // For vitals, lab readings and exams, the form receives a new object with only its
                // ResourceTypeID or constructor argument set, not EditObject. For example,
                // HeartRate opens with ResourceTypeID 1 and Temperature with 4.
                case BindingModelType.Activity:
                    await Application.Current.MainPage.Navigation.PushAsync(new VitalDataEntry(8, bindingModelType, new PatientObservation() { ResourceTypeID = 8 }));
                    break;
                case BindingModelType.BodyWeight:
                    await Application.Current.MainPage.Navigation.PushAsync(new VitalDataEntry(2, bindingModelType, new PatientObservation() { ResourceTypeID = 2 }));
                    break;
                case BindingModelType.HeartRate:
                    await Application.Current.MainPage.Navigation.PushAsync(new VitalDataEntry(2, bindingModelType, new PatientObservation() { ResourceTypeID = 1 }));
                    break;
                case BindingModelType.RespiratoryRate:
                    await Application.Current.MainPage.Navigation.PushAsync(new VitalDataEntry(2, bindingModelType, new PatientObservation() { ResourceTypeID = 3 }));
                    break;
                case BindingModelType.BloodPressure:
                    await Application.Current.MainPage.Navigation.PushAsync(new VitalDataEntry(5, bindingModelType, new PatientObservation() { ResourceTypeID = 5 }));
                    break;
                case BindingModelType.Temperature:
                    await Application.Current.MainPage.Navigation.PushAsync(new VitalDataEntry(2, bindingModelType, new PatientObservation() { ResourceTypeID = 4 }));
                    break;
                case BindingModelType.BloodGlucose:
                    // Glucose and hemoglobin objects are built through a constructor taking true,
                    // instead of setting ResourceTypeID here.
                    await Application.Current.MainPage.Navigation.PushAsync(new VitalDataEntry(0, bindingModelType, new PatientBloodGlucose(true)));
                    break;
                case BindingModelType.SugarControl:
                    await Application.Current.MainPage.Navigation.PushAsync(new VitalDataEntry(1, bindingModelType, new PatientHemoglobin(true)));
                    break;
                case BindingModelType.CardiacRisk:
                    await Application.Current.MainPage.Navigation.PushAsync(new VitalDataEntry(4, bindingModelType, new PatientObservation() { ResourceTypeID = 18 }));
                    break;
                // DiabeticRisk opens a form here, but Save has no DiabeticRisk case, so submitting
                // that form saves nothing and leaves the page open.
                case BindingModelType.DiabeticRisk:
                    await Application.Current.MainPage.Navigation.PushAsync(new VitalDataEntry(5, bindingModelType, new DiabeticRisk() { ResourceTypeID = 19 }));
                    break;
                case BindingModelType.EyeExam:
                    await Application.Current.MainPage.Navigation.PushAsync(new VitalDataEntry(2, bindingModelType, new PatientTest(10) { ResourceTypeID = 10 }));
                    break;
                case BindingModelType.FootExam:
                    await Application.Current.MainPage.Navigation.PushAsync(new VitalDataEntry(2, bindingModelType, new PatientTest(11) { ResourceTypeID = 11 }));
                    break;
                case BindingModelType.KidneyDisease:
                    await Application.Current.MainPage.Navigation.PushAsync(new VitalDataEntry(3, bindingModelType, new KidneyDisease()));
                    break;

            }
        }

        /// <summary>
        /// Starts a new entry: sets the mode to Add, stores the kind and its attribute, and pushes
        /// a form holding a new object of the type Save expects for that kind. Kinds without a
        /// case, such as Demographics, set the state but open no page.
        /// </summary>
        public async void Add(BindingModelType bindingModelType)
        {
            // Save checks this mode for duplicates and local inserts, so it must be set before the
            // page can be submitted.
            ActiveTransactionMode = TransactionMode.Add;
            ActiveBiometricInfoAttribute = bindingModelType.GetAttribute<BiometricInfoAttribute>();
            ActiveBindingModelType = bindingModelType;

            switch(bindingModelType)
            {
                // Each lifestyle and screening kind gets its own ResourceTypeID, for example 6 for
                // smoking and 13 for mammography. Save's screening branch relies on this value,
                // because it does not set one itself.
                case BindingModelType.SmokingStatus:
                    await Application.Current.MainPage.Navigation.PushAsync(new VitalDataEntry(5, bindingModelType, new SmokingStatus() { ResourceTypeID = 6 }));
                    break;
                case BindingModelType.AlcoholStatus:
                    await Application.Current.MainPage.Navigation.PushAsync(new VitalDataEntry(5, bindingModelType, new Alcohol() { ResourceTypeID = 22 }));
                    break;
                case BindingModelType.ExerciseStatus:
                    await Application.Current.MainPage.Navigation.PushAsync(new VitalDataEntry(5, bindingModelType, new Excercise() { ResourceTypeID = 24 }));
                    break;
                case BindingModelType.DrugSubstance:
                    await Application.Current.MainPage.Navigation.PushAsync(new VitalDataEntry(5, bindingModelType, new RecreationalDrug() { ResourceTypeID = 23 }));
                    break;
                case BindingModelType.Mammography:
                    await Application.Current.MainPage.Navigation.PushAsync(new VitalDataEntry(5, bindingModelType, new PatientTest() { ResourceTypeID = 13 }));
                    break;
                case BindingModelType.Colonoscopy:
                    await Application.Current.MainPage.Navigation.PushAsync(new VitalDataEntry(5, bindingModelType, new PatientTest() { ResourceTypeID = 14 }));
                    break;
                case BindingModelType.PapSmear:
                    await Application.Current.MainPage.Navigation.PushAsync(new VitalDataEntry(5, bindingModelType, new PatientTest() { ResourceTypeID = 15 }));
                    break;
                case BindingModelType.Osteoporosis:
                    await Application.Current.MainPage.Navigation.PushAsync(new VitalDataEntry(5, bindingModelType, new PatientTest() { ResourceTypeID = 16 }));
                    break;
                case BindingModelType.ProstateScreening:
                    await Application.Current.MainPage.Navigation.PushAsync(new VitalDataEntry(5, bindingModelType, new PatientTest() { ResourceTypeID = 17 }));
                    break;
                case BindingModelType.Immunization:
                    await Application.Current.MainPage.Navigation.PushAsync(new VitalDataEntry(5, bindingModelType, new ImmunizationPatient() { }));
                    break;
                case BindingModelType.FamilyHx:
                    await Application.Current.MainPage.Navigation.PushAsync(new VitalDataEntry(5, bindingModelType, new PatientFamilyIllness() { }));
                    break;
                case BindingModelType.Medication:
                    await Application.Current.MainPage.Navigation.PushAsync(new VitalDataEntry(5, bindingModelType, new Medication() { }));
                    break;
                case BindingModelType.Allergy:
                    await Application.Current.MainPage.Navigation.PushAsync(new VitalDataEntry(5, bindingModelType, new Allergy() { }));
                    break;
                case BindingModelType.SurgicalHx:
                    await Application.Current.MainPage.Navigation.PushAsync(new VitalDataEntry(5, bindingModelType, new PatientSurgical()));
                    break;
                case BindingModelType.Insurance:
                    await Application.Current.MainPage.Navigation.PushAsync(new VitalDataEntry(5, bindingModelType, new PatientInsurance()));
                    break;
                case BindingModelType.Problem:
                    await Application.Current.MainPage.Navigation.PushAsync(new VitalDataEntry(5, bindingModelType, new Problem()));
                    break;
                case BindingModelType.Activity:
                    // New vital readings take their unit from the attribute read above, so these
                    // enum members need a BiometricInfoAttribute, or reading Unit fails.
                    // ResourceTypeID matches the values Edit uses for the same kinds.
                    await Application.Current.MainPage.Navigation.PushAsync(new VitalDataEntry(8, bindingModelType, new PatientObservation() { Unit = ActiveBiometricInfoAttribute.Unit, ResourceTypeID = 8 }));
                    break;
                case BindingModelType.BodyWeight:
                    await Application.Current.MainPage.Navigation.PushAsync(new VitalDataEntry(2, bindingModelType, new PatientObservation() { Unit = ActiveBiometricInfoAttribute.Unit, ResourceTypeID = 2 }));
                    break;
                case BindingModelType.HeartRate:
                    await Application.Current.MainPage.Navigation.PushAsync(new VitalDataEntry(2, bindingModelType, new PatientObservation() { Unit = ActiveBiometricInfoAttribute.Unit, ResourceTypeID = 1 }));
                    break;
                case BindingModelType.RespiratoryRate:
                    await Application.Current.MainPage.Navigation.PushAsync(new VitalDataEntry(2, bindingModelType, new PatientObservation() { Unit = ActiveBiometricInfoAttribute.Unit, ResourceTypeID = 3 }));
                    break;
                case BindingModelType.BloodPressure:
                    await Application.Current.MainPage.Navigation.PushAsync(new VitalDataEntry(5, bindingModelType, new PatientObservation() { Unit = ActiveBiometricInfoAttribute.Unit, ResourceTypeID = 5 }));
                    break;
                case BindingModelType.Temperature:
                    await Application.Current.MainPage.Navigation.PushAsync(new VitalDataEntry(2, bindingModelType, new PatientObservation() { Unit = ActiveBiometricInfoAttribute.Unit, ResourceTypeID = 4 }));
                    break;
                case BindingModelType.BloodGlucose:
                    // Glucose and hemoglobin objects are created the same way in Add and Edit, so
                    // both paths give Save the same starting object.
                    await Application.Current.MainPage.Navigation.PushAsync(new VitalDataEntry(0, bindingModelType, new PatientBloodGlucose(true)));
                    break;
                case BindingModelType.SugarControl:
                    await Application.Current.MainPage.Navigation.PushAsync(new VitalDataEntry(1, bindingModelType, new PatientHemoglobin(true)));
                    break;
                case BindingModelType.CardiacRisk:
                    await Application.Current.MainPage.Navigation.PushAsync(new VitalDataEntry(4, bindingModelType, new PatientObservation() { ResourceTypeID = 18 }));
                    break;
                case BindingModelType.DiabeticRisk:
                    await Application.Current.MainPage.Navigation.PushAsync(new VitalDataEntry(5, bindingModelType, new DiabeticRisk() { ResourceTypeID = 19 }));
                    break;
                case BindingModelType.EyeExam:
                    await Application.Current.MainPage.Navigation.PushAsync(new VitalDataEntry(2, bindingModelType, new PatientTest(10) { ResourceTypeID = 10 }));
                    break;
                case BindingModelType.FootExam:
                    await Application.Current.MainPage.Navigation.PushAsync(new VitalDataEntry(2, bindingModelType, new PatientTest(11) { ResourceTypeID = 11 }));
                    break;
                case BindingModelType.KidneyDisease:
                    await Application.Current.MainPage.Navigation.PushAsync(new VitalDataEntry(3, bindingModelType, new KidneyDisease()));
                    break;

            }

        }
    }

    /// <summary>
    /// Add and Edit are assigned here by Add and Edit. Save also handles Delete, for problems,
    /// allergies and medications.
    /// </summary>
    public enum TransactionMode { Add, Edit, Delete };

}
