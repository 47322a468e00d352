// Stand-in for Syncfusion's themes (Syncfusion.XForms.Themes, paid, not served): DarkTheme is a resource dictionary the
// project merges into a page's resources; it adds no keys because nothing is drawn.
using Xamarin.Forms;

namespace Syncfusion.XForms.Themes
{
    public class DarkTheme : ResourceDictionary { }
}
