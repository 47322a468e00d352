/*
 * Declares a class with no members, so it holds no state.
 */
using Matcha.BackgroundService;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace LUMISOFT.MyWellnessPortal
{
    public class StartBackgroundALDANIXTask
    {
    }
}
