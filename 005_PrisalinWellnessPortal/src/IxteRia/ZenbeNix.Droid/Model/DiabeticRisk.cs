using System;

namespace LUMISOFT.MyWellnessPortal.Model
{
    /// <summary>
    /// Answers of the diabetes risk test; kept as JSON in PatientObservation.ExtensionData (ResourceTypeID 19).
    /// </summary>
    public class DiabeticRisk
    {
        public long PatientDemographicsID { get; set; }
        public DateTime ReadingDate { get; set; }
        public int ResourceTypeID { get; set; }
        public bool SisterBrotherDiabetes { get; set; }
        public bool BloodPressure { get; set; }
        public bool PhysicallyActive { get; set; }
        public bool GestationalDiabetese { get; set; }
        public int DiabeticRiskScore { get; set; }
        public string Statement { get; set; }
    }
}
