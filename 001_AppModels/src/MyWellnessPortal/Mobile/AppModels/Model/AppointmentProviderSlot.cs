/*
 * Carries one provider time slot as plain properties. StartTime and EndTime are free-form strings
 * with no format check, and the nullable IDs stay null until assigned.
 */
using System;

namespace LUMISOFT.MyWellnessPortal.Model
{
    /// <summary>
    /// MODEL : AppointmentProviderSlot
    /// DESCRIPTION : AppointmentProviderSlot Model
    /// </summary>
    public class AppointmentProviderSlot
    {

        public long AppointmentProviderSlotID { get; set; }
        public Nullable<System.DateTime> CreationDate { get; set; }
        public Nullable<int> AppointmentSettingDaysID { get; set; }
        public string StartTime { get; set; }
        public string EndTime { get; set; }
        public Nullable<long> AppoontmentSettingDetailID { get; set; }
           
    }
}
