/*
 * Builds a Xamarin.Forms resource dictionary from its compiled XAML, then calls
 * InitializeCodeStyles once that markup is loaded.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AppThemes
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ControlThemes : ResourceDictionary
    {
        public ControlThemes()
        {
            InitializeComponent();
            InitializeCodeStyles();
        }
    }
}
