/*
 * Picks which kind of place a location search looks for.
 */
namespace Prisalin.WellnessPortal.MyControls.Visual
{
    public enum LocationSearchType
    {
        Clinics,
        Pharmacies
    }
}
