using System;
using MvvmHelpers;

namespace LUMISOFT.MyWellnessPortal.Model
{
    /// <summary>
    /// Answers of the diabetes risk test; kept as JSON in PatientObservation.ExtensionData (ResourceTypeID 19).
    /// </summary>
    public class DiabeticRisk : ObservableObject
    {
        public long PatientDemographicsID { get; set; }
        public DateTime ReadingDate { get; set; }
        public int ResourceTypeID { get; set; }
        /// <summary>
        /// These answers are plain properties without change notification. Only DiabeticRiskScore
        /// updates bound UI live.
        /// </summary>
        public bool SisterBrotherDiabetes { get; set; }
        public bool BloodPressure { get; set; }
        public bool PhysicallyActive { get; set; }
        public bool GestationalDiabetese { get; set; }
        int diabeticRiskScore;
        /// <summary>Set by DiabeticRiskConverter with the statement; the tile's gauge follows it.</summary>
        public int DiabeticRiskScore { get => diabeticRiskScore; set => SetProperty(ref diabeticRiskScore, value); }
        /// <summary>
        /// Set alongside the score, but it raises no PropertyChanged of its own.
        /// </summary>
        public string Statement { get; set; }
    }
}
