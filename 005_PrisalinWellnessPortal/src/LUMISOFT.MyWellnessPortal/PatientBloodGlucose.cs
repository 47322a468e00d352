/*
 * Describes a blood glucose reading for the selected patient, built with defaults ready for entry:
 * unit mg/dl, a fixed resource type, SNOMED and LOINC codes, the current date and time, a new
 * AppID and the "Mobile" source. Meal and Medication raise change notifications as they are
 * edited.
 */
using LUMISOFT.MyWellnessPortal.Model;
using static LUMISOFT.MyWellnessPortal.MyWellness;
using System;

namespace LUMISOFT.MyWellnessPortal
{
    public class PatientBloodGlucose : PatientObservation
    {
        public PatientBloodGlucose(bool IsNew)
        {
            // Meal and Medication start as empty strings rather than null, so bound text fields
            // show nothing instead of a null value.
            Medication = string.Empty;
            Meal = string.Empty;
            Unit = "mg/dl";
            ResourceTypeID = 12;
            ReadingTime = DateTime.Now;
            AppID = Guid.NewGuid();
            PatientDemographicsID = VMPatientStatic?.SelectedPatient?.PatientDemographicsID ?? PatientDemographicsID;
            ReadingDate = DateTime.Now;
            EntrySource = "Mobile";
            SnomedCode = "33747003";
            LoincCode = "55399-0";
        }
        public string Meal
        {
            get
            {
                return _Meal;
            }

            set
            {
                _Meal = value;
                OnPropertyChanged("Meal");
            }
        }
        string _Meal;
        public string Medication
        {
            get
            {
                return _Medication;
            }

            set
            {
                _Medication = value;
                OnPropertyChanged("Medication");
            }
        }
        string _Medication;
    }
}
