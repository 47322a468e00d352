// Stand-in for Syncfusion's SfEffectsView (Syncfusion.XForms.EffectsView, paid, not served): a ContentView that keeps
// which touch effects it would show. No effect is drawn.
using System;
using Xamarin.Forms;

namespace Syncfusion.XForms.EffectsView
{
    [Flags]
    public enum SfEffects { None = 0, Highlight = 1, Ripple = 2 }

    public class SfEffectsView : ContentView
    {
        public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create(nameof(CornerRadius), typeof(double), typeof(SfEffectsView), 0d);
        public static readonly BindableProperty TouchDownEffectsProperty = BindableProperty.Create(nameof(TouchDownEffects), typeof(SfEffects), typeof(SfEffectsView), SfEffects.Ripple);

        public double CornerRadius { get => (double)GetValue(CornerRadiusProperty); set => SetValue(CornerRadiusProperty, value); }
        public SfEffects TouchDownEffects { get => (SfEffects)GetValue(TouchDownEffectsProperty); set => SetValue(TouchDownEffectsProperty, value); }
    }
}
