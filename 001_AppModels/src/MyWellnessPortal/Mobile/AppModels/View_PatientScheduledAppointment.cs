/*
 * Flattens a scheduled appointment, its provider, location address and coordinates into one read
 * model. It is made of auto-properties, none of which raise change events.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace LUMISOFT.MyWellnessPortal
{
    /// <summary>
    /// MODEL : View_PatientScheduledAppointment
    /// DESCRIPTION : View_PatientScheduledAppointment Model
    /// </summary>
    public class View_PatientScheduledAppointment
    {
            /// <summary>
            /// StartTime and EndTime are strings, while AppStarting and AppEnding below hold
            /// nullable DateTime values; nothing here keeps the two pairs in step.
            /// </summary>
            public string StartTime { get; set; }
            public string EndTime { get; set; }
    public string Subject
    {
        get;
        set;
    }

    public string Complaint
    {
        get;
        set;
    }

    public long? AppointmentStatusID
    {
        get;
        set;
    }

    public long? ProviderID
    {
        get;
        set;
    }

    public long? PracticeID
    {
        get;
        set;
    }

    public long? PracticeLocationID
    {
        get;
        set;
    }

    public DateTime? DateOfAppointment
    {
        get;
        set;
    }

    public string EntrySource
    {
        get;
        set;
    }

    public long AppointmentID
    {
        get;
        set;
    }

    public long? PatientDemographicsID
    {
        get;
        set;
    }

    /// <summary>
    /// AppointmentProviderSlotID, AppointmentSettingDaysID and PatientVisitDetailID are
    /// non-nullable, so a missing value reads as 0, unlike the nullable IDs above.
    /// </summary>
    public long AppointmentProviderSlotID
    {
        get;
        set;
    }

    public int AppointmentSettingDaysID
    {
        get;
        set;
    }

    public string AddressLine1
    {
        get;
        set;
    }

    public string City
    {
        get;
        set;
    }

    public string State
    {
        get;
        set;
    }

    public string AddressLine2
    {
        get;
        set;
    }

    public string Zip
    {
        get;
        set;
    }

    /// <summary>
    /// Latitude and Logitude are nullable decimals, so null is distinct from a real 0 coordinate.
    /// </summary>
    public decimal? Latitude
    {
        get;
        set;
    }

    public decimal? Logitude
    {
        get;
        set;
    }

    public string Phone
    {
        get;
        set;
    }

    public string AppointmentMode
    {
        get;
        set;
    }

    /// <summary>
    /// AppStarting and AppEnding can each be null on its own.
    /// </summary>
    public DateTime? AppStarting
    {
        get;
        set;
    }

    public DateTime? AppEnding
    {
        get;
        set;
    }

    public long PatientVisitDetailID
    {
        get;
        set;
    }

    /// <summary>
    /// URL is a free string with no format check.
    /// </summary>
    public string URL
    {
        get;
        set;
    }

    public string ProviderFullName
    {
        get;
        set;
    }

    public string LocationName
    {
        get;
        set;
    }

    public string DegreeDetails
    {
        get;
        set;
    }
    }
}
