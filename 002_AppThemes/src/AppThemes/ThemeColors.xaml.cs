/*
 * Builds a Xamarin.Forms resource dictionary whose entries come only from its XAML, compiled at
 * build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppThemes
{
    [XamlCompilation(XamlCompilationOptions.Compile)] 
    public partial class ThemeColors : ResourceDictionary
    {
        public ThemeColors()
        {
            InitializeComponent();
        }
    }
}
