/*
 * Exposes a lock flag held in a struct; since TapLockVars is a value type, a change sticks only
 * when the whole struct is assigned back.
 */
namespace LUMISOFT.MyWellnessPortal.My_Interfaces
{
    public interface ITapLock
    {
        TapLockVars TapLockVars { get; set; }
    }

    public struct TapLockVars
    {
        public bool Locked;
    }
}
