// Stand-in for Syncfusion's SfTextInputLayout (Syncfusion.XForms.TextInputLayout, paid, not served): a frame around an
// input view (its XAML content) with hint, error and helper settings and leading/trailing views, all owned elements.
// Nothing is drawn; the input view itself takes the text.
using System.Collections.Generic;
using Syncfusion.XForms.Core;
using Xamarin.Forms;

namespace Syncfusion.XForms.TextInputLayout
{
    public enum ContainerType { Filled, Outlined, None }
    /// <summary>
    /// Only Inside exists in this stub; Syncfusion's ViewPosition also has Outside.
    /// </summary>
    public enum ViewPosition { Inside }

    [ContentProperty("InputView")]
    public class SfTextInputLayout : View
    {
        public static readonly BindableProperty InputViewProperty = BindableProperty.Create(nameof(InputView), typeof(View), typeof(SfTextInputLayout), null, propertyChanged: Owned.Changed);
        public static readonly BindableProperty LeadingViewProperty = BindableProperty.Create(nameof(LeadingView), typeof(View), typeof(SfTextInputLayout), null, propertyChanged: Owned.Changed);
        public static readonly BindableProperty TrailingViewProperty = BindableProperty.Create(nameof(TrailingView), typeof(View), typeof(SfTextInputLayout), null, propertyChanged: Owned.Changed);
        public static readonly BindableProperty LeadingViewPositionProperty = BindableProperty.Create(nameof(LeadingViewPosition), typeof(ViewPosition), typeof(SfTextInputLayout), ViewPosition.Inside);
        public static readonly BindableProperty TrailingViewPositionProperty = BindableProperty.Create(nameof(TrailingViewPosition), typeof(ViewPosition), typeof(SfTextInputLayout), ViewPosition.Inside);
        public static readonly BindableProperty ContainerTypeProperty = BindableProperty.Create(nameof(ContainerType), typeof(ContainerType), typeof(SfTextInputLayout), ContainerType.Filled);
        public static readonly BindableProperty ContainerBackgroundColorProperty = BindableProperty.Create(nameof(ContainerBackgroundColor), typeof(Color), typeof(SfTextInputLayout), Color.Default);
        public static readonly BindableProperty HintProperty = BindableProperty.Create(nameof(Hint), typeof(string), typeof(SfTextInputLayout), null);
        public static readonly BindableProperty ShowHintProperty = BindableProperty.Create(nameof(ShowHint), typeof(bool), typeof(SfTextInputLayout), true);
        public static readonly BindableProperty ShowHelperTextProperty = BindableProperty.Create(nameof(ShowHelperText), typeof(bool), typeof(SfTextInputLayout), true);
        public static readonly BindableProperty HasErrorProperty = BindableProperty.Create(nameof(HasError), typeof(bool), typeof(SfTextInputLayout), false);
        public static readonly BindableProperty ErrorTextProperty = BindableProperty.Create(nameof(ErrorText), typeof(string), typeof(SfTextInputLayout), null);
        public static readonly BindableProperty ErrorColorProperty = BindableProperty.Create(nameof(ErrorColor), typeof(Color), typeof(SfTextInputLayout), Color.Default);
        public static readonly BindableProperty FocusedColorProperty = BindableProperty.Create(nameof(FocusedColor), typeof(Color), typeof(SfTextInputLayout), Color.Default);
        public static readonly BindableProperty UnfocusedColorProperty = BindableProperty.Create(nameof(UnfocusedColor), typeof(Color), typeof(SfTextInputLayout), Color.Default);
        public static readonly BindableProperty CharMaxLengthProperty = BindableProperty.Create(nameof(CharMaxLength), typeof(int), typeof(SfTextInputLayout), int.MaxValue);
        public static readonly BindableProperty ShowCharCountProperty = BindableProperty.Create(nameof(ShowCharCount), typeof(bool), typeof(SfTextInputLayout), false);
        /// <summary>
        /// This stub only stores the flag and never changes the input view; in Syncfusion's control
        /// it adds a toggle that shows or hides the password typed in the input view.
        /// </summary>
        public static readonly BindableProperty EnablePasswordVisibilityToggleProperty = BindableProperty.Create(nameof(EnablePasswordVisibilityToggle), typeof(bool), typeof(SfTextInputLayout), false);

        public View InputView { get => (View)GetValue(InputViewProperty); set => SetValue(InputViewProperty, value); }
        public View LeadingView { get => (View)GetValue(LeadingViewProperty); set => SetValue(LeadingViewProperty, value); }
        public View TrailingView { get => (View)GetValue(TrailingViewProperty); set => SetValue(TrailingViewProperty, value); }
        public ViewPosition LeadingViewPosition { get => (ViewPosition)GetValue(LeadingViewPositionProperty); set => SetValue(LeadingViewPositionProperty, value); }
        public ViewPosition TrailingViewPosition { get => (ViewPosition)GetValue(TrailingViewPositionProperty); set => SetValue(TrailingViewPositionProperty, value); }
        public ContainerType ContainerType { get => (ContainerType)GetValue(ContainerTypeProperty); set => SetValue(ContainerTypeProperty, value); }
        public Color ContainerBackgroundColor { get => (Color)GetValue(ContainerBackgroundColorProperty); set => SetValue(ContainerBackgroundColorProperty, value); }
        public string Hint { get => (string)GetValue(HintProperty); set => SetValue(HintProperty, value); }
        public bool ShowHint { get => (bool)GetValue(ShowHintProperty); set => SetValue(ShowHintProperty, value); }
        public bool ShowHelperText { get => (bool)GetValue(ShowHelperTextProperty); set => SetValue(ShowHelperTextProperty, value); }
        public bool HasError { get => (bool)GetValue(HasErrorProperty); set => SetValue(HasErrorProperty, value); }
        public string ErrorText { get => (string)GetValue(ErrorTextProperty); set => SetValue(ErrorTextProperty, value); }
        public Color ErrorColor { get => (Color)GetValue(ErrorColorProperty); set => SetValue(ErrorColorProperty, value); }
        public Color FocusedColor { get => (Color)GetValue(FocusedColorProperty); set => SetValue(FocusedColorProperty, value); }
        public Color UnfocusedColor { get => (Color)GetValue(UnfocusedColorProperty); set => SetValue(UnfocusedColorProperty, value); }
        public int CharMaxLength { get => (int)GetValue(CharMaxLengthProperty); set => SetValue(CharMaxLengthProperty, value); }
        public bool ShowCharCount { get => (bool)GetValue(ShowCharCountProperty); set => SetValue(ShowCharCountProperty, value); }
        public bool EnablePasswordVisibilityToggle { get => (bool)GetValue(EnablePasswordVisibilityToggleProperty); set => SetValue(EnablePasswordVisibilityToggleProperty, value); }

        public override IEnumerable<Element> LogicalChildren => base.LogicalChildren.With(LeadingView, InputView, TrailingView);
    }
}
