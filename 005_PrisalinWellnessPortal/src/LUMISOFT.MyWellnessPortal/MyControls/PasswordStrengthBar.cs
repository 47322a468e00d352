/*
 * Ranks password strength on a six-step scale, from Blank at 0 up to VeryStrong at 5.
 */
namespace LUMISOFT.MyWellnessPortal.MyControls
{
    public enum PasswordScore
    {
        Blank = 0,
        VeryWeak = 1,
        Weak = 2,
        Medium = 3,
        Strong = 4,
        VeryStrong = 5,
    }
}
