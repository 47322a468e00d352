/*
 * Loads one patient's observations from the portal API and splits them by ResourceTypeID into
 * bindable collections. For each kind it also exposes the newest reading as a Current* property
 * for the dashboard tiles. LoadObservations fetches and deserializes the list, converts dates to
 * local time and rounds values, then calls the Set* helpers and the Convert* methods, which build
 * typed records from the JSON held in each observation's ExtensionData. On an OK response it also
 * runs LoadPreventveCareComponents, which fills PatientTestList for IDs 13 to 17.
 * FetchHealthKitData adds device readings to the same collections, and LoadObservations replaces
 * those collections, so the fetch has to follow the load. Some steps read or write the static view
 * models on MyWellness instead of this instance.
 */
using Prisalin.WellnessPortal.MyModels;
using Prisalin.WellnessPortal.MyModels.DataEntry;
using LUMISOFT.MyWellnessPortal.Model;
using MvvmHelpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Prisalin.WellnessPortal.MyInterfaces;
using Xamarin.Forms;
using Prisalin.WellnessPortal.Extensions;


namespace LUMISOFT.MyWellnessPortal.ViewModels
{
    /// <summary>
    /// The view model holds the patient's full observation list, the per-kind collections split
    /// from it and the newest record of each kind. Each property setter raises OnPropertyChanged
    /// with its own name, so bound views refresh whenever a property is reassigned.
    /// </summary>
    public class VmObservation : BaseViewModel
    {
        public VmObservation()
        {

        }

        #region Properties


       
        /// <summary>
        /// This field is set by SetBloodPressure to the newest entry in BloodPressure by
        /// ReadingDate. It is cleared by ResetAllTiles.
        /// </summary>
        PatientObservation _CurrentBloodPressure;
        public PatientObservation CurrentBloodPressure
        {
            get { return _CurrentBloodPressure; }
            set { _CurrentBloodPressure = value; OnPropertyChanged("CurrentBloodPressure"); }
        }



        /// <summary>
        /// Each of these collections receives the observations with one ResourceTypeID.
        /// LoadObservations replaces most of them with new instances. BodyWeight and
        /// PatientBloodGlucose are instead cleared and refilled, so views bound to those instances
        /// keep working.
        /// </summary>
        ObservableCollection<PatientObservation> _RespiratoryRate = new ObservableCollection<PatientObservation>();
        ObservableCollection<PatientObservation> _Temperature = new ObservableCollection<PatientObservation>();
        ObservableCollection<PatientObservation> _BloodPressure = new ObservableCollection<PatientObservation>();
        ObservableCollection<PatientObservation> _SugarControl = new ObservableCollection<PatientObservation>();
        ObservableCollection<PatientObservation> _PatientActivity = new ObservableCollection<PatientObservation>();
        ObservableCollection<PatientObservation> _BloodGlucose = new ObservableCollection<PatientObservation>();
        /// <summary>
        /// These are typed glucose records, with Meal and Medication taken from ExtensionData. They
        /// are built from BloodGlucose observations and from glucose readings merged in from
        /// HealthKit.
        /// </summary>
        ObservableCollection<PatientBloodGlucose> _PatientBloodGlucose = new ObservableCollection<PatientBloodGlucose>();
        /// <summary>
        /// These are typed test records built by LoadPreventveCareComponents. The five
        /// preventive-care Current* tests point at items in this list.
        /// </summary>
        ObservableCollection<PatientTest> _PatientTestList = new ObservableCollection<PatientTest>();
        /// <summary>
        /// This is the full, unfiltered list returned by the API. Every per-kind collection and
        /// every Current* value is drawn from it, and they share its item objects, so in-place
        /// edits are visible everywhere.
        /// </summary>
        ObservableCollection<PatientObservation> _PatientObservations = new ObservableCollection<PatientObservation>();
        ObservableCollection<PatientObservation> _HeartRate = new ObservableCollection<PatientObservation>();
        ObservableCollection<PatientObservation> _BodyWeight = new ObservableCollection<PatientObservation>();

        /// <summary>
        /// These are the newest record per tile. Each one stays null until its data source has at
        /// least one matching observation.
        /// </summary>
        DiabeticRisk _CurrentDiabeticRisk;
        PatientObservation _CurrentCardiacRisk;
        PatientObservation _CurrentRespiratoryRate;
        PatientObservation _CurrentHeartRate;
        PatientObservation _CurrentTemperature;
        PatientObservation _CurrentPatientActivity;
        SmokingStatus _CurrentSmokingStatus;
        Alcohol _CurrentAlcoholStatus;
        RecreationalDrug _CurrentDrugStatus;
        Excercise _CurrentExcerciseStatus;
        PatientHemoglobin _CurrentHemoglobin;
        PatientTest _CurrentFootExam;
        PatientTest _CurrentProstateScreening;
        PatientTest _CurrentPapSmear;
        PatientTest _CurrentOsteoporosis;
        PatientTest _CurrentMammography;
        PatientTest _CurrentColonoscopy;
        PatientBloodGlucose _CurrentBloodGlucose;
        PatientTest _CurrentEyeExam;
        KidneyDisease _CurrentKidneyDesease;

        public ObservableCollection<PatientTest> PatientTestList
        {
            get { return _PatientTestList; }
            set { _PatientTestList = value; OnPropertyChanged("PatientTestList"); }
        }

        /// <summary>
        /// The preventive-care and single-record sections query this collection again after
        /// LoadObservations has already converted some of its items' dates in place.
        /// </summary>
        public ObservableCollection<PatientObservation> PatientObservations
        {
            get { return _PatientObservations; }
            set { _PatientObservations = value; OnPropertyChanged("PatientObservations"); }
        }

        public ObservableCollection<PatientObservation> HeartRate
        {
            get { return _HeartRate; }
            set { _HeartRate = value; OnPropertyChanged("HeartRate"); }
        }

        public ObservableCollection<PatientObservation> BodyWeight
        {
            get { return _BodyWeight; }
            set { _BodyWeight = value; OnPropertyChanged("BodyWeight"); }
        }

        public ObservableCollection<PatientObservation> RespiratoryRate
        {
            get { return _RespiratoryRate; }
            set { _RespiratoryRate = value; OnPropertyChanged("RespiratoryRate"); }
        }

        public ObservableCollection<PatientObservation> Temperature
        {
            get { return _Temperature; }
            set { _Temperature = value; OnPropertyChanged("Temperature"); }
        }

        public ObservableCollection<PatientObservation> BloodPressure
        {
            get { return _BloodPressure; }
            set { _BloodPressure = value; OnPropertyChanged("BloodPressure"); }
        }

        /// <summary>
        /// This collection holds ResourceTypeID 21 observations, newest first. Only its first item
        /// is converted into CurrentHemoglobin.
        /// </summary>
        public ObservableCollection<PatientObservation> SugarControl
        {
            get { return _SugarControl; }
            set { _SugarControl = value; OnPropertyChanged("SugarControl"); }
        }

        public ObservableCollection<PatientObservation> PatientActivity
        {
            get { return _PatientActivity; }
            set { _PatientActivity = value; OnPropertyChanged("PatientActivity"); }
        }

        /// <summary>
        /// This collection holds the raw ResourceTypeID 12 observations. The typed versions live in
        /// PatientBloodGlucose.
        /// </summary>
        public ObservableCollection<PatientObservation> BloodGlucose
        {
            get { return _BloodGlucose; }
            set { _BloodGlucose = value; OnPropertyChanged("BloodGlucose"); }
        }

        public DiabeticRisk CurrentDiabeticRisk
        {
            get { return _CurrentDiabeticRisk; }
            set { _CurrentDiabeticRisk = value; OnPropertyChanged("CurrentDiabeticRisk"); }
        }

        public PatientObservation CurrentCardiacRisk
        {
            get { return _CurrentCardiacRisk; }
            set { _CurrentCardiacRisk = value; OnPropertyChanged("CurrentCardiacRisk"); }
        }

        public PatientObservation CurrentRespiratoryRate
        {
            get { return _CurrentRespiratoryRate; }
            set { _CurrentRespiratoryRate = value; OnPropertyChanged("CurrentRespiratoryRate"); }
        }

        public PatientObservation CurrentHeartRate
        {
            get { return _CurrentHeartRate; }
            set { _CurrentHeartRate = value; OnPropertyChanged("CurrentHeartRate"); }
        }

        public PatientObservation CurrentTemperature
        {
            get { return _CurrentTemperature; }
            set { _CurrentTemperature = value; OnPropertyChanged("CurrentTemperature"); }
        }

        public PatientObservation CurrentPatientActivity
        {
            get { return _CurrentPatientActivity; }
            set { _CurrentPatientActivity = value; OnPropertyChanged("CurrentPatientActivity"); }
        }

        public SmokingStatus CurrentSmokingStatus
        {
            get { return _CurrentSmokingStatus; }
            set { _CurrentSmokingStatus = value; OnPropertyChanged("CurrentSmokingStatus"); }
        }

        public Alcohol CurrentAlcoholStatus
        {
            get { return _CurrentAlcoholStatus; }
            set { _CurrentAlcoholStatus = value; OnPropertyChanged("CurrentAlcoholStatus"); }
        }

        public RecreationalDrug CurrentDrugStatus
        {
            get { return _CurrentDrugStatus; }
            set { _CurrentDrugStatus = value; OnPropertyChanged("CurrentDrugStatus"); }
        }

        public Excercise CurrentExcerciseStatus
        {
            get { return _CurrentExcerciseStatus; }
            set { _CurrentExcerciseStatus = value; OnPropertyChanged("CurrentExcerciseStatus"); }
        }

        public PatientHemoglobin CurrentHemoglobin
        {
            get { return _CurrentHemoglobin; }
            set { _CurrentHemoglobin = value; OnPropertyChanged("CurrentHemoglobin"); }
        }

        public PatientTest CurrentFootExam
        {
            get { return _CurrentFootExam; }
            set { _CurrentFootExam = value; OnPropertyChanged("CurrentFootExam"); }
        }

        public PatientTest CurrentProstateScreening
        {
            get { return _CurrentProstateScreening; }
            set { _CurrentProstateScreening = value; OnPropertyChanged("CurrentProstateScreening"); }
        }

        public PatientTest CurrentPapSmear
        {
            get { return _CurrentPapSmear; }
            set { _CurrentPapSmear = value; OnPropertyChanged("CurrentPapSmear"); }
        }

        public PatientTest CurrentOsteoporosis
        {
            get { return _CurrentOsteoporosis; }
            set { _CurrentOsteoporosis = value; OnPropertyChanged("CurrentOsteoporosis"); }
        }

        public PatientTest CurrentMammography
        {
            get { return _CurrentMammography; }
            set { _CurrentMammography = value; OnPropertyChanged("CurrentMammography"); }
        }

        public PatientTest CurrentColonoscopy
        {
            get { return _CurrentColonoscopy; }
            set { _CurrentColonoscopy = value; OnPropertyChanged("CurrentColonoscopy"); }
        }

        /// <summary>
        /// The method converts every observation with ResourceTypeID 13 to 17 into a PatientTest.
        /// It then sets each of the five matching Current* properties to the newest test of its ID,
        /// or to null when that ID has no test. Any exception is swallowed, which leaves the list
        /// partly filled and the Current* values as they were before the failure.
        /// </summary>
        public async Task LoadPreventveCareComponents()
        {
            try
            {
                JObject obj = null;
                // The list is cleared first so that a repeated call does not duplicate tests.
                PatientTestList.Clear();
                // For example, with two ID 13 observations and one ID 16 observation, three tests
                // are added. CurrentMammography then gets the later of the two ID 13 tests, and
                // CurrentOsteoporosis gets the ID 16 test.
                foreach (var item in PatientObservations.Where(en => en.ResourceTypeID == 13 || en.ResourceTypeID == 14 || en.ResourceTypeID == 15
               || en.ResourceTypeID == 16 || en.ResourceTypeID == 17))
                {
                    // The variable is reset on each pass so that an item without ExtensionData
                    // does not reuse the previous item's parsed JSON.
                    obj = null;
                    if (item.ExtensionData != null)
                    {
                        obj = JObject.Parse(item.ExtensionData);
                    }
                    // This changes the shared observation in place. A Utc or Unspecified value is
                    // shifted by the device offset, so 14:00 UTC becomes 16:00 at UTC+2. A value
                    // whose Kind is already Local is left as it is.
                    item.ReadingDate = item.ReadingDate.ToLocalTime();
                    // The conversion copies ReadingDate after the local-time shift, so the test
                    // carries the shifted date.
                    PatientTest pDTO = await ConvertObservationIntoTest(item, obj);
                    PatientTestList.Add(pDTO);
                }
                // OrderByDescending is stable. When two tests share a ReadingDate, the one added
                // first to the list wins.
                CurrentMammography = PatientTestList.Where(en => en.ResourceTypeID == 13).OrderByDescending(en => en.ReadingDate).FirstOrDefault();
                CurrentColonoscopy = PatientTestList.Where(en => en.ResourceTypeID == 14).OrderByDescending(en => en.ReadingDate).FirstOrDefault();
                CurrentPapSmear = PatientTestList.Where(en => en.ResourceTypeID == 15).OrderByDescending(en => en.ReadingDate).FirstOrDefault();
                CurrentOsteoporosis = PatientTestList.Where(en => en.ResourceTypeID == 16).OrderByDescending(en => en.ReadingDate).FirstOrDefault();
                CurrentProstateScreening = PatientTestList.Where(en => en.ResourceTypeID == 17).OrderByDescending(en => en.ReadingDate).FirstOrDefault();

            }
            catch
            {

            }
        }

        public PatientBloodGlucose CurrentBloodGlucose
        {
            get { return _CurrentBloodGlucose; }
            set { _CurrentBloodGlucose = value; OnPropertyChanged("CurrentBloodGlucose"); }
        }
        /// <summary>
        /// This collection is filled through the static view model's instance inside
        /// ConvertObservationIntoGlucose, and directly by the HealthKit glucose callback.
        /// </summary>
        public ObservableCollection<PatientBloodGlucose> PatientBloodGlucose {
            get { return _PatientBloodGlucose; }
            set { _PatientBloodGlucose = value; OnPropertyChanged("PatientBloodGlucose"); }
        }
        /// <summary>
        /// The method nulls every single-value tile so that a different patient's data is not shown
        /// while loading. It does not clear the collections, and it leaves the body-weight tile
        /// held on VMBodyWeightStatic untouched.
        /// </summary>
        public void ResetAllTiles()
        {
            CurrentAlcoholStatus = null;
            CurrentBloodGlucose = null;
            CurrentBloodPressure = null;
            CurrentCardiacRisk = null;
            CurrentColonoscopy = null;
            CurrentDiabeticRisk = null;
            CurrentExcerciseStatus = null;
            CurrentEyeExam = null;
            CurrentFootExam = null;
            CurrentHeartRate = null;
            CurrentHemoglobin = null;
            CurrentMammography = null;
            CurrentOsteoporosis = null;
            CurrentPapSmear = null;
            CurrentPatientActivity = null;
            CurrentProstateScreening = null;
            CurrentRespiratoryRate = null;
            CurrentSmokingStatus = null;
            CurrentTemperature = null;
            CurrentKidneyDesease = null;
            CurrentDrugStatus = null;
        }
        public PatientTest CurrentEyeExam
        {
            get { return _CurrentEyeExam; }
            set { _CurrentEyeExam = value; OnPropertyChanged("CurrentEyeExam"); }
        }

        public KidneyDisease CurrentKidneyDesease
        {
            get { return _CurrentKidneyDesease; }
            set { _CurrentKidneyDesease = value; OnPropertyChanged("CurrentKidneyDesease"); }
        }




        /// <summary>
        /// Each Set* helper selects the newest item of its collection by ReadingDate. When the
        /// collection is empty it changes nothing, so an earlier Current* value stays in place.
        /// FetchHealthKitData calls them again after merging readings.
        /// </summary>
        private void SetBodyActivity()
        {
            if (PatientActivity.Any())
            {
                CurrentPatientActivity = PatientActivity.OrderByDescending(en => en.ReadingDate).FirstOrDefault();
            }
        }

        private void SetHeartRate()
        {
            if (HeartRate.Any())
            {
                CurrentHeartRate = HeartRate.OrderByDescending(en => en.ReadingDate).FirstOrDefault();
            }
        }

        /// <summary>
        /// This helper works only through the static instances. It reads
        /// MyWellness.VmObservationStatic.BodyWeight and writes the current weight on
        /// MyWellness.VMBodyWeightStatic, whichever instance it is called on.
        /// </summary>
        private void SetBodyWeight()
        {
            if (MyWellness.VmObservationStatic.BodyWeight.Any())
            {
                MyWellness.VMBodyWeightStatic.CurrentBodyWeight = MyWellness.VmObservationStatic.BodyWeight.OrderByDescending(en => en.ReadingDate).FirstOrDefault();
            }
        }

        private void SetBodyTemperature()
        {
            if (Temperature.Any())
            {
                CurrentTemperature = Temperature.OrderByDescending(en => en.ReadingDate).FirstOrDefault();
            }
        }

        private void SetRespiratoryRate()
        {
            if (RespiratoryRate.Any())
            {
                CurrentRespiratoryRate = RespiratoryRate.OrderByDescending(en => en.ReadingDate).FirstOrDefault();
            }
        }

        private void SetBloodGlucose()
        {
            if (PatientBloodGlucose.Any())
            {
                // The lambda parameter is typed explicitly because a property named
                // PatientBloodGlucose shares its name with the type.
                CurrentBloodGlucose = PatientBloodGlucose.OrderByDescending((PatientBloodGlucose en )=> en.ReadingDate).FirstOrDefault();
            }
        }

        private void SetBloodPressure()
        {
            if (BloodPressure.Any())
            {
                CurrentBloodPressure = BloodPressure.OrderByDescending(en => en.ReadingDate).FirstOrDefault();
            }
        }

        /// <summary>
        /// The method fetches all observations for the selected patient and rebuilds every
        /// collection and tile from them, in a fixed order. Any exception, whether from the
        /// network, from JSON parsing or from a null value being rounded, ends the method silently.
        /// Sections that ran before the failure keep their results, and later sections keep their
        /// old values.
        /// </summary>
        public async Task LoadObservations()
        {
            
            try
            {
                // MyWellness.VMPatientStatic.SelectedPatient must already be set, because its
                // PatientDemographicsID selects whose observations are returned.
                string url = $"/api/PatientObservations/GetPatientObservation?PatientDemographicsID={MyWellness.VMPatientStatic.SelectedPatient.PatientDemographicsID}";



                var response = await MyWellness.apiClient.GetAsync(url);

                // The body is read and deserialized before the status code is checked. The status
                // code only decides, further down, whether the preventive-care tests are loaded.
                var dataObjects = await response.Content.ReadAsStreamAsync();
                var temres = Prisalin.WellnessPortal.Extensions.Utilities.DeserializeJsonFromStream<ObservableCollection<PatientObservation>>(dataObjects);
                // Replacing the collection instead of clearing it raises a single property change
                // for the whole list.
                PatientObservations = new ObservableCollection<PatientObservation>(temres);

                // ResourceTypeID 1 feeds HeartRate. Because HeartRate is replaced here, any
                // HealthKit readings merged into it earlier are lost.
                HeartRate = new ObservableCollection<PatientObservation>(PatientObservations.Where(en => en.ResourceTypeID == 1));
                foreach (var item in HeartRate)
                {
                    item.LastUpdateDateTime = item.LastUpdateDateTime.ToLocalTime();
                    item.ReadingDate = item.ReadingDate.ToLocalTime();
                }
                // The heart rate tile is set after the local-time loop, so CurrentHeartRate
                // already shows local times.
                SetHeartRate();

                Temperature = new ObservableCollection<PatientObservation>(PatientObservations.Where(en => en.ResourceTypeID == 4));
                // The tile is chosen before the loop runs. CurrentTemperature is the same object
                // as an item in the collection, so it still picks up the rounding and the local
                // dates.
                SetBodyTemperature();
                foreach (var item in Temperature)
                {
                    // Value1.Value throws when Value1 is null, which aborts the remaining load.
                    // Temperature is rounded to one decimal place, so 37.46 becomes 37.5.
                    item.Value1 = Math.Round(item.Value1.Value, 1);
                    item.LastUpdateDateTime = item.LastUpdateDateTime.ToLocalTime();
                    item.ReadingDate = item.ReadingDate.ToLocalTime();
                }

                RespiratoryRate = new ObservableCollection<PatientObservation>(PatientObservations.Where(en => en.ResourceTypeID == 3));
                SetRespiratoryRate();
                foreach (var item in RespiratoryRate)
                {
                    // Respiratory rate is rounded to a whole number, so 16.5 becomes 16, because
                    // Math.Round rounds halves to the even neighbour.
                    item.Value1 = Math.Round(item.Value1.Value, 0);
                    item.LastUpdateDateTime = item.LastUpdateDateTime.ToLocalTime();
                    item.ReadingDate = item.ReadingDate.ToLocalTime();
                }

                // Weights are staged in a temporary collection and copied into the existing
                // BodyWeight instance. Bindings to that instance therefore see the new items
                // without a property change.
                ObservableCollection<PatientObservation> BodyWeightTemp = new ObservableCollection<PatientObservation>(PatientObservations.Where(en => en.ResourceTypeID == 2));
                BodyWeight.Clear();
                foreach (var item in BodyWeightTemp)
                {
                    item.Value1 = Math.Round(item.Value1.Value, 0);
                    item.LastUpdateDateTime = item.LastUpdateDateTime.ToLocalTime();
                    item.ReadingDate = item.ReadingDate.ToLocalTime();
                    BodyWeight.Add(item);
                }
                // SetBodyWeight reads VmObservationStatic.BodyWeight. It sees these readings only
                // when this instance is the static one.
                SetBodyWeight();
                // The body-weight view model is told to refresh after its current weight has been
                // set.
                MyWellness.VMBodyWeightStatic.OnUpdateBodyWeight();


                BloodPressure = new ObservableCollection<PatientObservation>(PatientObservations.Where(en => en.ResourceTypeID == 5));
                SetBloodPressure();
                foreach (var item in BloodPressure)
                {
                    // Both values are rounded to whole numbers, and both must be non-null. For
                    // example, 120.4 over 79.6 becomes 120 over 80.
                    item.Value2 = Math.Round(item.Value2.Value, 0);
                    item.Value1 = Math.Round(item.Value1.Value, 0);
                    item.LastUpdateDateTime = item.LastUpdateDateTime.ToLocalTime();
                    item.ReadingDate = item.ReadingDate.ToLocalTime();
                }

                // Unlike temperature, respiratory rate and blood pressure, activity is rounded and
                // localized before its tile is chosen.
                PatientActivity = new ObservableCollection<PatientObservation>(PatientObservations.Where(en => en.ResourceTypeID == 8));
                foreach (var item in PatientActivity)
                {
                    item.Value1 = Math.Round(item.Value1.Value, 0);
                    item.LastUpdateDateTime = item.LastUpdateDateTime.ToLocalTime();
                    item.ReadingDate = item.ReadingDate.ToLocalTime();
                }
                SetBodyActivity();

                // This collection is only filtered here. Its dates stay as received, and its typed
                // counterpart is built further down.
                BloodGlucose = new ObservableCollection<PatientObservation>(PatientObservations.Where(en => en.ResourceTypeID == 12));

                // Only the newest ResourceTypeID 19 record is used, and its whole ExtensionData
                // JSON is deserialized into the DiabeticRisk tile.
                var diabeticRisk = new ObservableCollection<PatientObservation>(PatientObservations.Where(en => en.ResourceTypeID == 19)).OrderByDescending(en => en.ReadingDate);
                if (diabeticRisk.Any())
                {
                    CurrentDiabeticRisk = JsonConvert.DeserializeObject<DiabeticRisk>(diabeticRisk.FirstOrDefault().ExtensionData);
                }
                // The preventive-care tests are rebuilt only when the server answered 200. Any
                // other status leaves PatientTestList and its tiles as they were.
                if(response.StatusCode ==System.Net.HttpStatusCode.OK)
                {
                    await LoadPreventveCareComponents();
                }


                // The collection is cleared before ConvertObservationIntoGlucose refills it
                // through the static instance. The result returned by each call is not stored
                // here.
                PatientBloodGlucose.Clear();
                foreach (var item in PatientObservations.Where(en=>en.ResourceTypeID ==12))
                {
                    // Every glucose observation must carry ExtensionData with Meal and Medication
                    // keys, or the parse or conversion throws and aborts the rest of the load.
                    JObject obj = JObject.Parse(item.ExtensionData);
                    item.ReadingDate = item.ReadingDate.ToLocalTime();
                    PatientBloodGlucose pDTO = await ConvertObservationIntoGlucose(item, obj);
                }
                // This runs after every conversion has finished, since each conversion awaits its
                // own Task.Run.
                SetBloodGlucose();

                // Sorted newest first, so the first item is the latest sugar-control reading.
                SugarControl = new ObservableCollection<PatientObservation>(PatientObservations.Where(en => en.ResourceTypeID == 21).OrderByDescending(en => en.ReadingDate));
                if (SugarControl.Any())
                {
                    JObject obj = null;
                    var item = SugarControl.FirstOrDefault();
                    if (item.ExtensionData != null)
                    {
                        obj = JObject.Parse(item.ExtensionData);
                    }
                    item.ReadingDate = item.ReadingDate.ToLocalTime();
                    // A null obj is acceptable here, because the conversion reads NextDue only
                    // when ExtensionData is present.
                    PatientHemoglobin pDTO = await ConvertObservationIntoHemoglobin(item, obj);
                    CurrentHemoglobin = pDTO;
                }

                // The newest ResourceTypeID 10 observation becomes the eye exam tile, built
                // through the same conversion as the preventive-care tests.
                var eyeExam = PatientObservations.Where(en => en.ResourceTypeID == 10).OrderByDescending(en => en.ReadingDate).FirstOrDefault();
                if (eyeExam != null)
                {
                    JObject obj = null;
                    if (eyeExam.ExtensionData != null)
                    {
                        obj = JObject.Parse(eyeExam.ExtensionData);
                    }
                    eyeExam.ReadingDate = eyeExam.ReadingDate.ToLocalTime();
                    // NextDue is read from obj when ExtensionData is non-null. If the JSON lacks
                    // that key, the conversion throws.
                    PatientTest pDTO = await ConvertObservationIntoTest(eyeExam, obj);
                    CurrentEyeExam = pDTO;
                }

                var footExam = PatientObservations.Where(en => en.ResourceTypeID == 11).OrderByDescending(en => en.ReadingDate).FirstOrDefault();
                if (footExam != null)
                {
                    JObject obj = null;
                    if (footExam.ExtensionData != null)
                    {
                        obj = JObject.Parse(footExam.ExtensionData);
                    }
                    footExam.ReadingDate = footExam.ReadingDate.ToLocalTime();
                    PatientTest pDTO = await ConvertObservationIntoTest(footExam, obj);
                    CurrentFootExam = pDTO;
                }

                // The kidney conversion parses ExtensionData itself, so a null ExtensionData there
                // aborts the load.
                var kidneyDisease = PatientObservations.Where(en => en.ResourceTypeID == 20).OrderByDescending(en => en.ReadingDate).FirstOrDefault();
                if (kidneyDisease != null)
                {
                    kidneyDisease.ReadingDate = kidneyDisease.ReadingDate.ToLocalTime();
                    KidneyDisease pDTO = await ConvertObservationIntoKidneyDisease(kidneyDisease);
                    CurrentKidneyDesease = pDTO;
                }

                // The cardiac risk tile keeps the raw observation without conversion. Only its
                // ReadingDate is localized.
                var cardiacRisk = PatientObservations.Where(en => en.ResourceTypeID == 18).OrderByDescending(en => en.ReadingDate).FirstOrDefault();
                if (cardiacRisk != null)
                {
                    cardiacRisk.ReadingDate = cardiacRisk.ReadingDate.ToLocalTime();
                    CurrentCardiacRisk = cardiacRisk;
                }

                // The lifestyle tiles (smoking 6, alcohol 22, exercise 24, drugs 23) each
                // deserialize the newest record's ExtensionData JSON directly into their model.
                // Their ReadingDate is left unconverted.
                var smokingStatus = PatientObservations.Where(en => en.ResourceTypeID == 6).OrderByDescending(en => en.ReadingDate).FirstOrDefault();
                if (smokingStatus != null)
                {
                    CurrentSmokingStatus = JsonConvert.DeserializeObject<SmokingStatus>(smokingStatus.ExtensionData);
                }

                var alcoholStatus = PatientObservations.Where(en => en.ResourceTypeID == 22).OrderByDescending(en => en.ReadingDate).FirstOrDefault();
                if (alcoholStatus != null)
                {
                    CurrentAlcoholStatus = JsonConvert.DeserializeObject<Alcohol>(alcoholStatus.ExtensionData);
                }

                var exerciseStatus = PatientObservations.Where(en => en.ResourceTypeID == 24).OrderByDescending(en => en.ReadingDate).FirstOrDefault();
                if (exerciseStatus != null)
                {
                    CurrentExcerciseStatus = JsonConvert.DeserializeObject<Excercise>(exerciseStatus.ExtensionData);
                }

                var drugStatus = PatientObservations.Where(en => en.ResourceTypeID == 23).OrderByDescending(en => en.ReadingDate).FirstOrDefault();
                if (drugStatus != null)
                {
                    CurrentDrugStatus = JsonConvert.DeserializeObject<RecreationalDrug>(drugStatus.ExtensionData);
                }

            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// The method asks the IHealthData platform service for permission and then, inside that
        /// callback, requests five kinds of readings. Each reading callback merges new HealthKit
        /// entries into the matching collection and re-selects the tile. Awaiting this method waits
        /// only for the permission request to be issued, not for the readings, unless the service
        /// invokes its callbacks synchronously.
        /// </summary>
        public async Task FetchHealthKitData()
        {
            await Task.Run(() =>
            {
                // The permission result is not inspected. All five fetches are started whenever
                // the callback runs.
                DependencyService.Get<IHealthData>().GetHealthPermissionAsync((result) =>
               {
                   DependencyService.Get<IHealthData>().FetchHeartRate((heartRates) =>
                   {
                       // The merge is marshalled to the UI thread because these collections are
                       // bound to views and raise change events.
                       Device.BeginInvokeOnMainThread(() =>
                       {
                           foreach (var item in heartRates)
                           {
                               // Only readings whose EntrySource is exactly "HealthKit" are
                               // merged, compared case-sensitively.
                               if (item.EntrySource == "HealthKit")
                               {
                                   // AppID acts as the duplicate key. A reading whose AppID is
                                   // already in the collection, for example from an earlier fetch,
                                   // is skipped.
                                   var checkObs = HeartRate.ToList().Where(en => en.AppID == item.AppID);
                                   if (!checkObs.Any())
                                   {
                                       HeartRate.Add(item);
                                   }
                               }
                           }
                           // The tile is re-selected after the merge, so a newer device reading
                           // replaces the server one on the tile.
                           SetHeartRate();
                       });
                   });

                   DependencyService.Get<IHealthData>().FetchBodyTemperature((readings) =>
                   {
                       Device.BeginInvokeOnMainThread(() =>
                       {
                           foreach (var item in readings)
                           {
                               if (item.EntrySource == "HealthKit")
                               {
                                   var checkObs = Temperature.ToList().Where(en => en.AppID == item.AppID);
                                   if (!checkObs.Any())
                                   {
                                       Temperature.Add(item);
                                   }
                               }
                           }
                           SetBodyTemperature();
                       });
                   });

                   DependencyService.Get<IHealthData>().FetchRespRate((readings) =>
                   {
                       Device.BeginInvokeOnMainThread(() =>
                       {
                           foreach (var item in readings)
                           {
                               if (item.EntrySource == "HealthKit")
                               {
                                   var checkObs = RespiratoryRate.ToList().Where(en => en.AppID == item.AppID);
                                   if (!checkObs.Any())
                                   {
                                       RespiratoryRate.Add(item);
                                   }
                               }
                           }
                           SetRespiratoryRate();
                       });
                   });

                   DependencyService.Get<IHealthData>().FetchBloodGlucose((readings) =>
                   {
                       Device.BeginInvokeOnMainThread(() =>
                       {
                           foreach (var item in readings)
                           {
                               if (item.EntrySource == "HealthKit")
                               {
                                   // Duplicates are checked against BloodGlucose only. A new
                                   // reading is then added both to BloodGlucose and, as a typed
                                   // record, to PatientBloodGlucose, so the two collections stay
                                   // in step.
                                   var checkObs = BloodGlucose.ToList().Where(en => en.AppID == item.AppID);
                                   if (!checkObs.Any())
                                   {
                                       BloodGlucose.Add(item);
                                       // These device records get no Meal or Medication values,
                                       // because no ExtensionData JSON is parsed for them.
                                       PatientBloodGlucose.Add(new PatientBloodGlucose(true)
                                       {
                                           Value1 = item.Value1,
                                           ReadingDate = item.ReadingDate,
                                           PatientDemographicsID = item.PatientDemographicsID,
                                           Notes = item.Notes,
                                           Unit = item.Unit,
                                           AppID = item.AppID,
                                           ReadingID = item.ReadingID,
                                           ResourceTypeID = item.ResourceTypeID,
                                           LastUpdateDateTime = item.LastUpdateDateTime,
                                           EntrySource = item.EntrySource
                                       });
                                   }
                               }
                           }
                           SetBloodGlucose();
                       });
                   });

                   DependencyService.Get<IHealthData>().FetchBP((readings) =>
                   {
                       Device.BeginInvokeOnMainThread(() =>
                       {
                           foreach (var item in readings)
                           {
                               if (item.EntrySource == "HealthKit")
                               {
                                   // Blood pressure uses the same AppID check as the other kinds.
                                   // The Where runs on the collection itself, before any items are
                                   // added.
                                   var checkObs = BloodPressure.Where(en => en.AppID == item.AppID);
                                   if (!checkObs.Any())
                                   {
                                       BloodPressure.Add(item);
                                   }
                               }
                           }
                           SetBloodPressure();
                       });
                   });


               });

            });
        }

        /// <summary>
        /// The method copies the shared observation fields into a new PatientHemoglobin and sets
        /// NextDue when the JSON has a non-blank value. When ExtensionData is present, obj must be
        /// its parsed form and must contain NextDue.
        /// </summary>
        public async Task<PatientHemoglobin> ConvertObservationIntoHemoglobin(PatientObservation item, JObject obj)
        {
            PatientHemoglobin patientHemoglobin = null;
            await Task.Run(() =>
            {
                // obj is indexed only when ExtensionData is non-null, so callers may pass null obj
                // for observations without extension data.
                string NextDue = item.ExtensionData != null ? obj["NextDue"].ToString() : null;
                patientHemoglobin = new PatientHemoglobin(true)
                {
                    Value1 = item.Value1,
                    ReadingDate = item.ReadingDate,
                    PatientDemographicsID = item.PatientDemographicsID,
                    Notes = item.Notes,
                    Unit = item.Unit,
                    AppID = item.AppID,
                    ReadingID = item.ReadingID,
                    ResourceTypeID = item.ResourceTypeID,
                    LastUpdateDateTime = item.LastUpdateDateTime,
                    EntrySource = item.EntrySource,
                };
                // NextDue is parsed with DateTime.Parse under the current culture and, unlike in
                // ConvertObservationIntoTest, is not converted to local time.
                if (!string.IsNullOrWhiteSpace(NextDue))
                {
                    patientHemoglobin.NextDue = DateTime.Parse(NextDue);
                }
            });

            return patientHemoglobin;
        }

        /// <summary>
        /// The method builds a PatientBloodGlucose from the observation, adds it to
        /// MyWellness.VmObservationStatic.PatientBloodGlucose and returns it. obj must be non-null
        /// and must contain Meal and Medication, because both are read without null checks.
        /// </summary>
        public async Task<PatientBloodGlucose> ConvertObservationIntoGlucose(PatientObservation item, JObject obj)
        {
            PatientBloodGlucose patientBloodGlucose = null;
            await Task.Run(() =>
            {
                patientBloodGlucose = new PatientBloodGlucose(true)
                {
                    Value1 = item.Value1,
                    ReadingDate = item.ReadingDate,
                    PatientDemographicsID = item.PatientDemographicsID,
                    Notes = item.Notes,
                    Unit = item.Unit,
                    AppID = item.AppID,
                    ReadingID = item.ReadingID,
                    ResourceTypeID = item.ResourceTypeID,
                    LastUpdateDateTime = item.LastUpdateDateTime,
                    EntrySource = item.EntrySource,
                    Meal = obj["Meal"].ToString(),
                    Medication = obj["Medication"].ToString()
                };
                // The add goes to the static instance, not to this. The collection is an
                // ObservableCollection and Task.Run may run this step off the UI thread.
                MyWellness.VmObservationStatic.PatientBloodGlucose.Add(patientBloodGlucose);
            });

            return patientBloodGlucose;
        }

        /// <summary>
        /// The method builds a PatientTest typed by the observation's ResourceTypeID and copies the
        /// shared fields. DoneBy and Findings come from the JSON when present and are null
        /// otherwise. NextDue is read eagerly on the calling thread, and only when ExtensionData is
        /// non-null, in which case that key must exist.
        /// </summary>
        public async Task<PatientTest> ConvertObservationIntoTest(PatientObservation item, JObject obj)
        {
            PatientTest patientTest = null;
            string NextDue = item.ExtensionData != null ? obj["NextDue"].ToString() : null;
            await Task.Run(() =>
            {
                // The null-conditional indexing in this initializer means a null obj or a missing
                // DoneBy or Findings key yields null instead of an exception.
                patientTest = new PatientTest(item.ResourceTypeID)
                {
                    Value1 = item.Value1,
                    ReadingDate = item.ReadingDate,
                    PatientDemographicsID = item.PatientDemographicsID,
                    Notes = item.Notes,
                    Unit = item.Unit,
                    AppID = item.AppID,
                    ReadingID = item.ReadingID,
                    ResourceTypeID = item.ResourceTypeID,
                    LastUpdateDateTime = item.LastUpdateDateTime,
                    EntrySource = item.EntrySource,
                    DoneBy = obj?["DoneBy"]?.ToString(),
                    Findings = obj?["Findings"]?.ToString()
                };
                // Whitespace is not filtered here, so a NextDue of only spaces reaches
                // DateTime.Parse and throws.
                if (!string.IsNullOrEmpty(NextDue))
                {
                    // DateTime.Parse gives Kind Unspecified for a plain date and Local for an
                    // offset or Z suffix. ToLocalTime treats Unspecified as UTC, so
                    // "2024-05-01T10:00:00" becomes 12:00 at UTC+2.
                    patientTest.NextDue = DateTime.Parse(NextDue).ToLocalTime();
                }

            });

            return patientTest;
        }

        /// <summary>
        /// The method copies the shared fields into a KidneyDisease and then fills the three
        /// decimal measures from ExtensionData. It parses the JSON itself, so ExtensionData must be
        /// non-null and must contain all three keys.
        /// </summary>
        public async Task<KidneyDisease> ConvertObservationIntoKidneyDisease(PatientObservation item)
        {
            KidneyDisease kidneyDisease = null;
            await Task.Run(() =>
            {
                kidneyDisease = new KidneyDisease()
                {
                    Value1 = item.Value1,
                    ReadingDate = item.ReadingDate,
                    PatientDemographicsID = item.PatientDemographicsID,
                    Notes = item.Notes,
                    Unit = item.Unit,
                    AppID = item.AppID,
                    ReadingID = item.ReadingID,
                    ResourceTypeID = item.ResourceTypeID,
                    LastUpdateDateTime = item.LastUpdateDateTime,
                    EntrySource = item.EntrySource,

                };

                JObject obj = JObject.Parse(item.ExtensionData);
                // Each ToString call requires its key to exist. A JSON null value turns into an
                // empty string and is skipped below.
                var MicroalbuminUrine = obj["MicroalbuminUrine"].ToString();
                var UrineCreatinine = obj["UrineCreatinine"].ToString();
                var MicroalbCreatRatio = obj["MicroalbCreatRatio"].ToString();

                // The values are parsed in order, and the first failure stops the rest. For
                // example, "12.5", "abc" and "3" set MicroalbuminUrine to 12.5 and leave the other
                // two measures at their defaults, with the FormatException swallowed.
                try
                {
                    if (!string.IsNullOrWhiteSpace(MicroalbuminUrine))
                    {
                        // decimal.Parse uses the current culture, so under a comma-decimal culture
                        // "12.5" is not read as 12.5.
                        kidneyDisease.MicroalbuminUrine = decimal.Parse(MicroalbuminUrine);
                    }
                    if (!string.IsNullOrWhiteSpace(UrineCreatinine))
                    {
                        kidneyDisease.UrineCreatinine = decimal.Parse(UrineCreatinine);
                    }
                    if (!string.IsNullOrWhiteSpace(MicroalbCreatRatio))
                    {
                        kidneyDisease.MicroalbCreatRatio = decimal.Parse(MicroalbCreatRatio);
                    }
                }
                catch(Exception)
                {

                }
              
            });

            return kidneyDisease;
        }

        #endregion


    }


}
