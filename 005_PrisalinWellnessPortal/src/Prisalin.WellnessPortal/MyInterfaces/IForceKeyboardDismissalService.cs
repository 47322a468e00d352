/*
 * Declares one call that forces the on-screen keyboard to close.
 */
namespace Prisalin.WellnessPortal.MyInterfaces
{
    public interface IForceKeyboardDismissalService
    {
        void DismissKeyboard();
    }
}
