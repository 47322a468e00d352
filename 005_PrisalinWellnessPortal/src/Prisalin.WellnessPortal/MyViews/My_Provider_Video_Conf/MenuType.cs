/*
 * Enumerates the menu sections; Dashboard is zero, the default value.
 */
namespace Prisalin.WellnessPortal.MyViews.My_Provider_Video_Conf
{
    public enum MenuType
    {
        Dashboard,
        Biometrics,
        HealthInformation,
        Labs,
        Imaging,
        HealthManagement
    }
}
