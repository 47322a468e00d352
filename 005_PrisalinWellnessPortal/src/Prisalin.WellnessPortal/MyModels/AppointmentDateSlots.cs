using System;
using System.Collections.Generic;

namespace Prisalin.WellnessPortal.MyModels
{
    /// <Detail>
    /// Appointment Slots Class
    /// </Detail>
    public class AppointmentDateSlots
    {
        /// <Detail>
        /// Appointment Setting Days ID, int property
        /// </Detail>
        public int AppointmentSettingDaysID { get; set; }
        /// <Detail>
        /// Date Time
        /// </Detail>
        public DateTime? DateTime { get; set; }
        /// <Detail>
        /// date time slots, list of AppointmentSlots class
        /// </Detail>
        public List<AppointmentSlots> Slots { get; set; }
    }
}
