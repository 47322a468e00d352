using System;

namespace Prisalin.WellnessPortal.MyModels
{
    /// <Detail>
    /// Appointment Slots class
    /// </Detail>
    public class AppointmentSlots
    {
        /// <Detail>
        /// Appoinment Slot id, int property
        /// </Detail>
        public int ID { get; set; }
        /// <Detail>
        /// Start Time
        /// </Detail>
        public DateTime? StartTime { get; set; }
        /// <Detail>
        /// End Time
        /// </Detail>
        public DateTime? EndTime { get; set; }
    }
}
