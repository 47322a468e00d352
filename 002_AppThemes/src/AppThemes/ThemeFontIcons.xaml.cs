/*
 * Builds a Xamarin.Forms resource dictionary filled only by its XAML markup, which is compiled at
 * build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppThemes
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ThemeFontIcons : ResourceDictionary
    {
        public ThemeFontIcons()
        {
            InitializeComponent();
        }
    }
}
