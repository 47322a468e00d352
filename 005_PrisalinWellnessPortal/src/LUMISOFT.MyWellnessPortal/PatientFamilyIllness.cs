/*
 * Holds one family illness entry for the selected patient as a bindable object with validation
 * attributes. The constructor reads the patient ID twice from VMPatientStatic, using it both as
 * the owner and as CreatedBy, and stamps a UTC creation time and a new AppID. Onset is free text,
 * and its setter parses that text into AgeOfOnSet. Writing Onset therefore also changes AgeOfOnSet
 * and raises that notification before its own.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Xamarin.Forms;
using System.Collections.ObjectModel;

namespace LUMISOFT.MyWellnessPortal
{
    public class PatientFamilyIllness : BindableObject
    {
      
        /// <summary>
        /// Requires a selected patient, since SelectedPatient is dereferenced without a null check.
        /// </summary>
        public PatientFamilyIllness()
        {
            Relation = string.Empty;
            AgeOfOnSet = null;
           AgeOfOnSetUnits = string.Empty;
            PatientDemographicsID = MyWellness.VMPatientStatic.SelectedPatient.PatientDemographicsID;
            AppID = Guid.NewGuid();
            CreationDate = DateTime.Now.ToUniversalTime();
         CreatedBy = MyWellness.VMPatientStatic.SelectedPatient.PatientDemographicsID;
        }
        public long FamilyIllnessID { get; set; }
        public ObservableCollection<PatientFamilyIllness> _PatientFamilyIllness { get; set; }
        public long PatientDemographicsID { get; set; }
        public string ICDCode { get; set; }
        /// <summary>
        /// Only code in the same assembly can replace the AppID assigned by the constructor.
        /// </summary>
        public Guid? AppID { get; internal set; }
        [Required(ErrorMessage = "Condition is required")]
        public string ICDDescription
        {
            get { return _ICDDescription; }
            set { _ICDDescription = value;OnPropertyChanged("ICDDescription"); }
        }
        string _ICDDescription;
        public string IllnessDetails
        {
            get { return _IllnessDetails; }
            set { _IllnessDetails = value;OnPropertyChanged("IllnessDetails"); }
        }
        string _IllnessDetails;
        /// <summary>
        /// Null leaves AgeOfOnSet untouched and empty text sets it to 0. Other text is parsed: "42"
        /// gives 42, while "4y" or "1.5" fail TryParse and give null.
        /// </summary>
        public string Onset
        {
            get { return _Onset; }
            set { if (value!=null) {
                    if (value !="")
                    {
                        long parsedOnset;
                        AgeOfOnSet = long.TryParse(value, out parsedOnset) ? parsedOnset : null;
                    }
                    else
                    {
                        AgeOfOnSet = 0;
                }
                } _Onset = value;
                OnPropertyChanged("Onset"); }
        }
        string _Onset;
        /// <summary>
        /// The blank error message means a missing age fails validation with only a space as its
        /// text.
        /// </summary>
        [Required(ErrorMessage =" ")]
        public long? AgeOfOnSet
        {
            get { return _AgeOfOnSet; }
            set { _AgeOfOnSet = value; OnPropertyChanged("AgeOfOnSet"); }
        }
        long? _AgeOfOnSet;
        [Required(ErrorMessage = "Unit is required")]
        public string AgeOfOnSetUnits
        {
            get { return _AgeOfOnSetUnits; }
            set { _AgeOfOnSetUnits = value; OnPropertyChanged("AgeOfOnSetUnits"); }
        }
        string _AgeOfOnSetUnits;
        [Required(ErrorMessage = " ")]
        public string Relation { get { return _Relation; } set { _Relation = value; OnPropertyChanged("Relation"); } }
        string _Relation;

        public DateTime? CreationDate { get; set; }
        public DateTime? LastUpdateDate { get; set; }
        public long? LastUpdatedBy { get; set; }
        public bool? IsDeleted { get; set; }
        public long? CreatedBy { get; set; }
        public bool? IsLocked { get; set; }

    }
}
