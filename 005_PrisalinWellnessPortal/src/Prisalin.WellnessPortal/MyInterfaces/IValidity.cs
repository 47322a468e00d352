/*
 * Exposes a settable IsValid flag for objects that hold a validation state.
 */
namespace Prisalin.WellnessPortal.MyInterfaces
{
    public interface IValidity
    {
        bool IsValid { get; set; }
    }
}
