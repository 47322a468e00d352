/*
 * Entry subclass kept from linker stripping that adds nothing to Entry.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
namespace Prisalin.WellnessPortal.MyControls
{
    [Preserve(AllMembers = true)]
    public class BorderlessEntry : Entry
    {
        public BorderlessEntry()
        {

        }
    }
}
