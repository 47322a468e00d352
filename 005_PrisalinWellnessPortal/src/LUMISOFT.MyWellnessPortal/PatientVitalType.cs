/*
 * Holds one settable, process-wide blood pressure string as static state.
 */
namespace LUMISOFT.MyWellnessPortal
{
   public static class PatientVitalType
    {
        public static string BloodPressure { get; set; }
    }
}
