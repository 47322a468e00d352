/*
 * Builds a Xamarin.Forms resource dictionary whose contents are loaded only from its build-time
 * compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppThemes
{
    [XamlCompilation(XamlCompilationOptions.Compile)] 
    public partial class ThemeFonts : ResourceDictionary
    {
        public ThemeFonts()
        {
            InitializeComponent();
        }
    }
}
