/*
 * Enumerates button base colours; Default is zero, so it's the unset value.
 */
namespace Prisalin.WellnessPortal.MyControls.Visual
{
    public enum ButtonBaseColor
    {
        Default,
        Red,
        Yellow,
        LightGreen,
        DarkishGreen,
        Blue,
        Pink
    }
}
