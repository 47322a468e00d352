using System;

namespace LUMISOFT.MyWellnessPortal.Model
{
    public class Allergy
    {
        public Allergy()
        {
            AppID = Guid.NewGuid();
            PatientDemographicsID = LUMISOFT.MyWellnessPortal.MyWellness.VMPatientStatic.SelectedPatient.PatientDemographicsID;
        }

        public int AllergyID { get; set; }
        public Guid? AppID { get; set; }
        public long? PatientDemographicsID { get; set; }
        public string AllergyName { get; set; }
        public string AllergyReaction { get; set; }
        public DateTime? OnsetDate { get; set; }
    }
}
