using System;

namespace Prisalin.WellnessPortal.MyModels.Rpm
{
    /// <Detail>
    /// A remote-monitoring reading the patient is due to take (api/View_PatientAlertSchedule)
    /// </Detail>
    public class RPMSchedule
    {
        public string TrackerName { get; set; }
        public TimeSpan Time { get; set; }
    }
}
