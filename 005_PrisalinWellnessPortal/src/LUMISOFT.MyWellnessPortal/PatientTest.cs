/*
 * A preventive-care test reading: a PatientObservation that adds findings, performer and next due
 * date, each raising change notifications.
 */
using LUMISOFT.MyWellnessPortal.Model;
using static LUMISOFT.MyWellnessPortal.MyWellness;
using System;

namespace LUMISOFT.MyWellnessPortal
{
    /// <summary>
    /// A preventive-care test (eye exam, foot exam, pap smear, mammography, colonoscopy …).
    /// </summary>
    public class PatientTest : PatientObservation
    {
        /// <summary>
        /// The base constructor has already set these values; here a new AppID and reading time
        /// replace them, and the resource type defaults to 0.
        /// </summary>
        public PatientTest(int resourceTypeID = 0)
        {
            ReadingTime = DateTime.Now;
            ResourceTypeID = resourceTypeID;
            AppID = Guid.NewGuid();
            // Without a selected patient, this keeps the id the base constructor set.
            PatientDemographicsID = VMPatientStatic?.SelectedPatient?.PatientDemographicsID ?? PatientDemographicsID;
            ReadingDate = DateTime.Now;
            EntrySource = "Mobile";
        }

        private string _Findings;
        public string Findings { get => _Findings; set { _Findings = value; OnPropertyChanged("Findings"); } }

        private string _DoneBy;
        public string DoneBy { get => _DoneBy; set { _DoneBy = value; OnPropertyChanged("DoneBy"); } }

        private DateTime? _NextDue;
        public DateTime? NextDue { get => _NextDue; set { _NextDue = value; OnPropertyChanged("NextDue"); } }
    }
}
