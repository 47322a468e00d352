// Stand-in for Syncfusion's SfShimmer (Syncfusion.XForms.Shimmer, paid, not served): a ContentView with IsActive (true:
// the loading placeholder shows instead of the content). Nothing is drawn or animated.
using Xamarin.Forms;

namespace Syncfusion.XForms.Shimmer
{
    public class SfShimmer : ContentView
    {
        public static readonly BindableProperty IsActiveProperty = BindableProperty.Create(nameof(IsActive), typeof(bool), typeof(SfShimmer), true);

        public bool IsActive { get => (bool)GetValue(IsActiveProperty); set => SetValue(IsActiveProperty, value); }
    }
}
