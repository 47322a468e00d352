// Stand-in for FormsControls.Base (page transition animations): AnimationPage is a ContentPage; nothing is animated.
using Xamarin.Forms;

namespace FormsControls.Base
{
    public class AnimationPage : ContentPage
    {
    }
}
