/*
 * Debounces taps on any object that implements ITapLock. Acquiring sets a Locked flag through the
 * object's TapLockVars, and releasing clears it. When the flag is already set, a tap still gets
 * through if more than ignoreTapsFor seconds have passed since the previous attempt. That
 * timestamp is static, so it is shared by every object.
 */
using System;

namespace LUMISOFT.MyWellnessPortal.My_Interfaces
{
    public static class TapLockExtensions
    {

        //TapLockVars include Locked(bool) variable
        public static bool AcquireTapLock(this ITapLock obj) {
            bool lockAcquired;
            try
            {
                var lockVars = obj.TapLockVars;
                if (!lockVars.Locked)
                {
                    lockVars.Locked = true;
                    // Writes the changed value back, so the flag sticks even if TapLockVars is a
                    // value type and lockVars is a copy.
                    obj.TapLockVars = lockVars;
                    if (lockVars.Locked) lockAcquired = true;
                    else lockAcquired = _lastTappedTime.AddSeconds(ignoreTapsFor) < DateTime.Now;
                }
                else
                {
                    // Already locked: this succeeds only if the last attempt is older than
                    // ignoreTapsFor seconds; with the default of 2, a tap 3 seconds after the
                    // previous one gets through.
                    lockAcquired = _lastTappedTime.AddSeconds(ignoreTapsFor) < DateTime.Now;
                }
            }
            finally {
                // Every call, granted or not, resets the timestamp, so a stream of taps less than
                // 2 seconds apart keeps being refused.
                _lastTappedTime = DateTime.Now;
            }

            return lockAcquired;
        }

        public static void ReleaseTapLock(this ITapLock obj)
        {
            // Read, change and write back, for the same reason as in AcquireTapLock.
            var lockVars = obj.TapLockVars;
            lockVars.Locked = false;
            obj.TapLockVars = lockVars;
        }

        private static DateTime _lastTappedTime = DateTime.Now;
        public static int ignoreTapsFor = 2;
    }

}
