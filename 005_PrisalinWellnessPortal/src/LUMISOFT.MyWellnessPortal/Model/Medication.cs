/*
 * A medication entry of the selected patient. Brand name, dose timing, start date and the diabetic
 * and hypertension flags raise change notifications for bound controls, while generic name, dose,
 * unit and last-modified date are plain properties.
 */
using System;
using Xamarin.Forms;

namespace LUMISOFT.MyWellnessPortal.Model
{
    public class Medication : BindableObject
    {
        /// <summary>
        /// The constructor reads VMPatientStatic.SelectedPatient, so a patient must be selected
        /// first, and every instance starts with a new AppID.
        /// </summary>
        public Medication()
        {
            AppID = Guid.NewGuid();
            PatientDemographicsID = LUMISOFT.MyWellnessPortal.MyWellness.VMPatientStatic.SelectedPatient.PatientDemographicsID;
        }

        public int MedicationID { get; set; }
        /// <summary>
        /// Non-nullable here, unlike the nullable AppID of Allergy and PatientSurgical.
        /// </summary>
        public Guid AppID { get; set; }
        public long? PatientDemographicsID { get; set; }
        public string DrugBrandName { get { return _DrugBrandName; } set { _DrugBrandName = value; OnPropertyChanged("DrugBrandName"); } }
        string _DrugBrandName;
        public string GenericName { get; set; }
        public string Dose { get; set; }
        public string DoseUnit { get; set; }
        public string DoseTiming { get { return _DoseTiming; } set { _DoseTiming = value; OnPropertyChanged("DoseTiming"); } }
        string _DoseTiming;
        public DateTime? StartDate { get { return _StartDate; } set { _StartDate = value; OnPropertyChanged("StartDate"); } }
        DateTime? _StartDate;
        public DateTime? LastModifiedDate { get; set; }
        public bool IsDiabeticMedicine { get { return _IsDiabeticMedicine; } set { _IsDiabeticMedicine = value; OnPropertyChanged("IsDiabeticMedicine"); } }
        bool _IsDiabeticMedicine;
        public bool IsHypertensionMedicine { get { return _IsHypertensionMedicine; } set { _IsHypertensionMedicine = value; OnPropertyChanged("IsHypertensionMedicine"); } }
        bool _IsHypertensionMedicine;
    }
}
