/*
 * Carries an appointment record to be scheduled, with status, provider, practice and patient links
 * as plain properties.
 */
using System;

namespace LUMISOFT.MyWellnessPortal.Model
{
    /// <summary>
    /// MODEL : ScheduleAppointment
    /// DESCRIPTION :ScheduleAppointment Model
    /// </summary>
   public class ScheduleAppointment
    {
        public ScheduleAppointment()
        {
        }
        public long AppointmentID { get; set; }
        public string Subject { get; set; }
        public string Complaint { get; set; }
        public Nullable<System.Guid> AppID { get; set; }
        public Nullable<long> AppointmentStatusID { get; set; }
        public Nullable<long> ProviderID { get; set; }
        public Nullable<long> PracticeID { get; set; }
        public Nullable<long> PracticeLocationID { get; set; }
        /// <summary>
        /// CreationDate and LastUpdateDate are non-nullable, so an unset instance holds
        /// DateTime.MinValue. Likewise LastUpdatedBy and CreatedBy default to 0, and IsDeleted to
        /// false.
        /// </summary>
        public System.DateTime CreationDate { get; set; }
        public System.DateTime LastUpdateDate { get; set; }
        public long LastUpdatedBy { get; set; }
        public bool IsDeleted { get; set; }
        public long CreatedBy { get; set; }
        public Nullable<long> PatientVisitDetailID { get; set; }
        public string ReferenceTrackerID { get; set; }
        public Nullable<long> PatientDemographicsID { get; set; }
        public Nullable<System.DateTime> DateOfAppointment { get; set; }
        public string EntrySource { get; set; }
        /// <summary>
        /// StartTime and EndTime are strings kept apart from the nullable DateOfAppointment.
        /// Nothing here checks their format or that EndTime comes after StartTime.
        /// </summary>
        public string StartTime { get; set; }
        public string EndTime { get; set; }   
        public string AppointmentMode { get; set; }


    }
}
