namespace LUMISOFT.MyWellnessPortal.Model
{
    /// <summary>
    /// MODEL : MarriageStatus
    /// DESCRIPTION : MaritalStatu Model
    /// </summary>
    public class MarriageStatus
    {
        /// <summary>
        /// Lookup row pairing a marital status code with its display name.
        /// </summary>
        public long MaritalStatusID { get; set; }
        public string MaritalStatusCode { get; set; }
        public string MaritalStatusName { get; set; }
    }
}
