using System.Collections.Generic;

namespace Prisalin.WellnessPortal.MyModels
{
    /// <Detail>
    /// AppointmentSettingDetail class
    /// </Detail>
    public class AppointmentSettingDetail
    {
        /// <Detail>
        /// AppointmentSettingDetail class list property
        /// </Detail>
        public List<object> AppointmentProviderSlots { get; set; }
        /// <Detail>
        /// Object clases property
        /// </Detail>
        public object Practice { get; set; }
        /// <Detail>
        /// Object clases property
        /// </Detail>
        public object Provider { get; set; }

        /// <Detail>
        /// Object clases property
        /// </Detail>
        public object PracticeLocation { get; set; }
        /// <Detail>
        /// AppoontmentSettingDetailID property
        /// </Detail>
        public int AppoontmentSettingDetailID { get; set; }
        /// <Detail>
        /// Start Time property
        /// </Detail>
        public string StartTime { get; set; }
        /// <Detail>
        /// End Time setting as string
        /// </Detail>
        public string EndTime { get; set; }
        /// <Detail>
        /// Appointment Setting DaysID as int
        /// </Detail>
        public int AppointmentSettingDaysID { get; set; }
        /// <Detail>
        /// Practice Identification as int
        /// </Detail>
        public int PracticeID { get; set; }
        /// <Detail>
        /// Pratcice Location id as int
        /// </Detail>
        public int PracticeLocationID { get; set; }
        /// <Detail>
        /// Pratcice Provider id as int
        /// </Detail>
        public int ProviderID { get; set; }
        /// <Detail>
        /// Time zone offset as int
        /// </Detail>
        public int TimeZoneOffset { get; set; }
        /// <Detail>
        /// Date Time property
        /// </Detail>
        public string StartingDateTime { get; set; }
        /// <Detail>
        /// Ending date time property with tell us that when appointment setting will end
        /// </Detail>
        public string EndingDateTime { get; set; }
        /// <Detail>
        /// Slot Minutes as int
        /// </Detail>
        public int SlotMinutes { get; set; }
        /// <Detail>
        /// Active Property which specifies that there is an active appointment setting
        /// </Detail>
        public bool IsActive { get; set; }
    }
}
