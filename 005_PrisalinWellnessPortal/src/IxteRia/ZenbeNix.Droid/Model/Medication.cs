using System;

namespace LUMISOFT.MyWellnessPortal.Model
{
    public class Medication
    {
        public Medication()
        {
            AppID = Guid.NewGuid();
            PatientDemographicsID = LUMISOFT.MyWellnessPortal.MyWellness.VMPatientStatic.SelectedPatient.PatientDemographicsID;
        }

        public int MedicationID { get; set; }
        public Guid AppID { get; set; }
        public long? PatientDemographicsID { get; set; }
        public string DrugBrandName { get; set; }
        public string GenericName { get; set; }
        public string Dose { get; set; }
        public string DoseUnit { get; set; }
        public string DoseTiming { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? LastModifiedDate { get; set; }
        public bool IsDiabeticMedicine { get; set; }
        public bool IsHypertensionMedicine { get; set; }
    }
}
