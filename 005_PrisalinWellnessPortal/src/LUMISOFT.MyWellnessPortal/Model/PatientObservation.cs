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
            // Falls back to 0 when no patient view model or selected patient exists, so a reading
            // can still be built.
            PatientDemographicsID = MyWellness.VMPatientStatic?.SelectedPatient?.PatientDemographicsID ?? 0;
            // ReadingDate holds both date and time. The charts filter and group on it, down to
            // TimeOfDay, so it must be the local time of the reading.
            ReadingDate = DateTime.Now;
            ReadingTime = DateTime.Now;
            EntrySource = "Mobile";
        }

        public long ReadingID { get; set; }
        public Guid AppID { get; set; }
        public long PatientDemographicsID { get; set; }
        public int ResourceTypeID { get; set; }
        public DateTime ReadingDate { get { return _ReadingDate; } set { _ReadingDate = value; OnPropertyChanged("ReadingDate"); } }
        DateTime _ReadingDate;
        public DateTime? ReadingTime { get; set; }
        /// <summary>
        /// Value1 and Value2 are the measured numbers. The blood-pressure chart plots Value1 as
        /// systolic and Value2 as diastolic.
        /// </summary>
        public decimal? Value1 { get { return _Value1; } set { _Value1 = value; OnPropertyChanged("Value1"); } }
        decimal? _Value1;
        public decimal? Value2 { get { return _Value2; } set { _Value2 = value; OnPropertyChanged("Value2"); } }
        decimal? _Value2;
        public string Unit { get { return _Unit; } set { _Unit = value; OnPropertyChanged("Unit"); } }
        string _Unit;
        public string Notes { get { return _Notes; } set { _Notes = value; OnPropertyChanged("Notes"); } }
        string _Notes;
        public string EntrySource { get; set; }
        /// <summary>JSON with the fields a derived reading adds (e.g. DoneBy, Findings, NextDue).</summary>
        public string ExtensionData { get; set; }
        public DateTime LastUpdateDateTime { get; set; }
        public string ExternalID { get; set; }
        public string SnomedCode { get; set; }
        public string LoincCode { get; set; }
    }
}
