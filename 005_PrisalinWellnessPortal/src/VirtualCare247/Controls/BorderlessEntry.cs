/*
 * Entry subclass that adds no behavior of its own; Preserve keeps its members from linker removal.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;



namespace VirtualCare247.Controls
{
    [Preserve(AllMembers = true)]
    public class BorderlessEntry:Entry
    {
        public BorderlessEntry()
        {
        }
    }
}
