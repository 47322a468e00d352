namespace LUMISOFT.MyWellnessPortal
{
    /// <summary>
    /// Has no fields or members beyond the parameterless constructor.
    /// </summary>
    public class CancelBackgroundTask
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="T:LUMISOFT.MyWellnessPortal.CancelBackgroundTask" /> class.
        /// </summary>
        public CancelBackgroundTask()
        {
        }
    }
}
