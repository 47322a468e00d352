/*
 * Declares an internal class with no members and no interface.
 */
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.Converters
{
    class BodyWeightConverter
    {
     
    }
}
