using System;

namespace LUMISOFT.MyWellnessPortal.Model
{
    public class PatientSurgical
    {
        public PatientSurgical()
        {
            AppID = Guid.NewGuid();
            PatientDemographicsID = LUMISOFT.MyWellnessPortal.MyWellness.VMPatientStatic.SelectedPatient.PatientDemographicsID;
        }

        public int SurgicalID { get; set; }
        public Guid? AppID { get; set; }
        public long? PatientDemographicsID { get; set; }
        public string Description { get; set; }
        public string Surgeon { get; set; }
        public string NameOfFacility { get; set; }
        public string Address { get; set; }
        public string PhoneNo { get; set; }
        public string FaxNo { get; set; }
        public string Comments { get; set; }
    }
}
