/*
 * Chooses imperial or metric units; an unassigned Units value is Imperial, the value 0.
 */
namespace LUMISOFT.MyWellnessPortal.MyViewModels
{
    public enum Units
    {
        Imperial,
        Metric,
    }
}
