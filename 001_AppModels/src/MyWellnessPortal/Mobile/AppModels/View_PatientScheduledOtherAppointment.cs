/*
 * Holds another appointment read model. It shares many of the provider, address and coordinate
 * fields, but its StartTime and EndTime are typed as DateTime.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace LUMISOFT.MyWellnessPortal
{
    /// <summary>
    /// MODEL : View_PatientScheduledOtherAppointment
    /// DESCRIPTION : View_PatientScheduledOtherAppointment Model
    /// </summary>
    public class View_PatientScheduledOtherAppointment
    {
            public string URL { get; set; }
            public string Subject { get; set; }
            public string Complaint { get; set; }
            public Nullable<long> AppointmentStatusID { get; set; }
            public Nullable<long> ProviderID { get; set; }
            public Nullable<long> PracticeID { get; set; }
            public Nullable<long> PracticeLocationID { get; set; }
            public Nullable<DateTime> DateOfAppointment { get; set; }
            public string EntrySource { get; set; }
            public long AppointmentID { get; set; }
            public Nullable<long> PatientDemographicsID { get; set; }
            public string ProviderFullName { get; set; }
            public string AddressLine1 { get; set; }
            public string City { get; set; }
            public string State { get; set; }
            public string AddressLine2 { get; set; }
            public string Zip { get; set; }
            /// <summary>
            /// Latitude and Logitude stay null when no coordinates are given.
            /// </summary>
            public Nullable<decimal> Latitude { get; set; }
            public Nullable<decimal> Logitude { get; set; }
            public string Phone { get; set; }
            public string AppointmentMode { get; set; }
            /// <summary>
            /// StartTime and EndTime are non-nullable DateTime values, so an unset one reads as
            /// DateTime.MinValue rather than null, unlike the string times in
            /// View_PatientScheduledAppointment.
            /// </summary>
            public System.DateTime StartTime { get; set; }
            public System.DateTime EndTime { get; set; }
            /// <summary>
            /// LocationName has an internal setter, so only code in this assembly can assign it.
            /// </summary>
            public string LocationName { get; internal set; }
    }
}
