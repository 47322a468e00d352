namespace Prisalin.WellnessPortal.MyModels
{
    /// <Detail>
    /// A country of the patient's address (no member is read yet)
    /// </Detail>
    public class CountryList
    {
    }
}
