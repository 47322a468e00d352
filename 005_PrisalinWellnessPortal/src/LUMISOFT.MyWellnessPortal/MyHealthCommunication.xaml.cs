/*
 * Xamarin.Forms page code-behind whose constructor only builds the layout declared in its XAML.
 */
using Xamarin.Forms;

namespace LUMISOFT.MyWellnessPortal
{
    public partial class MyHealthCommunication : ContentPage
    {

        public MyHealthCommunication()
        {
            InitializeComponent();
        }
    }
}
