/*
 * An allergy entry of the selected patient, bound to edit forms: name, reaction and onset date
 * raise change notifications, while the ids are plain properties.
 */
using System;
using Xamarin.Forms;

namespace LUMISOFT.MyWellnessPortal.Model
{
    public class Allergy : BindableObject
    {
        /// <summary>
        /// Needs VMPatientStatic.SelectedPatient to be set, and each new instance gets a fresh
        /// AppID and that patient's id.
        /// </summary>
        public Allergy()
        {
            AppID = Guid.NewGuid();
            PatientDemographicsID = LUMISOFT.MyWellnessPortal.MyWellness.VMPatientStatic.SelectedPatient.PatientDemographicsID;
        }

        public int AllergyID { get; set; }
        public Guid? AppID { get; set; }
        public long? PatientDemographicsID { get; set; }
        public string AllergyName { get { return _AllergyName; } set { _AllergyName = value; OnPropertyChanged("AllergyName"); } }
        string _AllergyName;
        public string AllergyReaction { get { return _AllergyReaction; } set { _AllergyReaction = value; OnPropertyChanged("AllergyReaction"); } }
        string _AllergyReaction;
        public DateTime? OnsetDate { get { return _OnsetDate; } set { _OnsetDate = value; OnPropertyChanged("OnsetDate"); } }
        DateTime? _OnsetDate;
    }
}
