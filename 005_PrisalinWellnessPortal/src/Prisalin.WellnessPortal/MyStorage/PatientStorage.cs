namespace Prisalin.WellnessPortal.MyStorage
{
    /// <summary>
    /// Local storage of the selected patient (no member is used yet).
    /// </summary>
    public class PatientStorage
    {
    }
}
