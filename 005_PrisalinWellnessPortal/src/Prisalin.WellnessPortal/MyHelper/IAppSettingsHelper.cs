/*
 * Declares one parameterless call that opens the app settings.
 */
namespace Prisalin.WellnessPortal.MyHelper
{
    public interface IAppSettingsHelper
    {
        void OpenAppSettings();
    }
}
