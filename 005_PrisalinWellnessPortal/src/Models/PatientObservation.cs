using System;
using MvvmHelpers;

namespace LUMISOFT.MyWellnessPortal.Model
{
    /// <summary>
    /// One reading of the patient (vital, lab value, social history …), as the portal's API stores it.
    /// Base of KidneyDisease, PatientBloodGlucose, PatientHemoglobin, PatientTest and the social-history models.
    /// </summary>
    public class PatientObservation : ObservableObject
    {
        /// <summary>A new reading of the signed-in patient, taken now, entered on this device.</summary>
        public PatientObservation()
        {
            AppID = Guid.NewGuid();
            PatientDemographicsID = MyWellness.VMPatientStatic?.SelectedPatient?.PatientDemographicsID ?? 0;
            ReadingDate = DateTime.Now;
            ReadingTime = DateTime.Now;
            EntrySource = "Mobile";
        }

        public long ReadingID { get; set; }
        public Guid AppID { get; set; }
        public long PatientDemographicsID { get; set; }
        public int ResourceTypeID { get; set; }
        public DateTime ReadingDate { get; set; }
        public DateTime? ReadingTime { get; set; }
        public decimal? Value1 { get; set; }
        public decimal? Value2 { get; set; }
        public string Unit { get; set; }
        public string Notes { get; set; }
        public string EntrySource { get; set; }
        /// <summary>JSON with the fields a derived reading adds (e.g. DoneBy, Findings, NextDue).</summary>
        public string ExtensionData { get; set; }
        public DateTime LastUpdateDateTime { get; set; }
        public string ExternalID { get; set; }
        public string SnomedCode { get; set; }
        public string LoincCode { get; set; }
    }
}
