/*
 * Three kinds of stored data: a checked-in patient name and two credential sets.
 */
namespace Prisalin.WellnessPortal.Enums
{
    public enum StorageMode
    {
        CheckedInPatientName,
        UserCredentials,
        ProviderCredentials
    }
}
