/*
 * Page that plays one chat video: the constructor builds the XAML, then hands the given path to
 * the FilePath element as its source.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Prisalin.WellnessPortal.MyViewModels
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChatVideoPlayer : ContentPage
    {
        public ChatVideoPlayer(string filePath)
        {
            InitializeComponent();
            FilePath.Source = filePath;
        }
    }
}
