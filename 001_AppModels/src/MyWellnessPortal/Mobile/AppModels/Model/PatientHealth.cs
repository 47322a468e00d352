namespace LUMISOFT.MyWellnessPortal.Model
{
    /// <summary>
    /// MODEL : PatientHealth
    /// DESCRIPTION : PatientHealth Model
    /// </summary>
    public partial class PatientHealth
    {
        public string Description { get; set; }
        public PatientHealth()
        {

        }
        /// <summary>
        /// Code and Description are independent strings; both stay null until set.
        /// </summary>
        public string Code { get; set; }
    }
}
