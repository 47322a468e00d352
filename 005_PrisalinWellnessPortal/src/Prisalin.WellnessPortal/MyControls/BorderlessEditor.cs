/*
 * Editor subclass that re-measures itself as its text changes.
 */
using Xamarin.Forms.Internals;

namespace Prisalin.WellnessPortal.MyControls
{
    [Preserve(AllMembers = true)]
    public class BorderlessEditor : Xamarin.Forms.Editor
    {
        public BorderlessEditor()
        {
            TextChanged += ExtendableEditor_TextChanged;
        }

        void ExtendableEditor_TextChanged(object sender, Xamarin.Forms.TextChangedEventArgs e)
        {
            // Re-measuring on every edit lets the parent layout resize the editor to fit its
            // current text.
            this.InvalidateMeasure();
        }
    }
}
