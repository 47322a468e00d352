using System;

namespace LUMISOFT.MyWellnessPortal.DataModel
{
    /// <summary>
    /// A write the app made while it may be offline: PeriodicWebCall sends it to the API later.
    /// </summary>
    public class PatientRecordPendingRecords
    {
        public Guid AppID { get; set; }
        public string EntryMode { get; set; }
        public string TableName { get; set; }
        public string EntityName { get; set; }
        /// <summary>
        /// ExternalID is a long here, while PatientObservation is given a string ExternalID.
        /// </summary>
        public long ExternalID { get; set; }
        public string Data { get; set; }
    }
}
