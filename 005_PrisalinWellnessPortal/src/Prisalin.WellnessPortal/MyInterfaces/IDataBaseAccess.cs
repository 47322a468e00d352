/*
 * Declares one call that returns the database location as a path string.
 */
namespace Prisalin.WellnessPortal.MyInterfaces
{
    public interface IDataBaseAccess
    {
        string DatabasePath();
    }
}
