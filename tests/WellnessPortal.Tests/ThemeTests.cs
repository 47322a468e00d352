using System.Linq;
using AppThemes;
using Xamarin.Forms;
using Xunit;

namespace WellnessPortal.Tests
{
    // The theme dictionaries of part 002, merged into the application's resources in the order ZenbeNix.App uses.
    [Collection("App")]
    public class ThemeTests
    {
        [Fact]
        public void ThemeDictionaries_MergedLikeTheApp_GiveColoursFontsAndStyles()
        {
            var app = new Application();
            // ThemeColors has to be merged before ControlThemes, because the XAML styles in
            // ControlThemes look up colours such as Gray-600 from the dictionaries merged before
            // them.
            app.Resources.MergedDictionaries.Add(new ThemeColors());
            app.Resources.MergedDictionaries.Add(new ThemeFonts());
            app.Resources.MergedDictionaries.Add(new ThemeFontIcons());
            app.Resources.MergedDictionaries.Add(new ControlThemes());

            Assert.Equal(Color.FromHex("#8AC53E"), app.Resources["PrimaryAppColor"]);
            Assert.Equal("ALDANIX.ttf#ALDANIX", app.Resources["MedIcons"]);
            Assert.Equal("\uE709", app.Resources["Back"]);
            // This must be 12d and not 12. Both sides are compared as objects, and a boxed int
            // never equals the boxed double that the resource holds.
            Assert.Equal(12d, app.Resources["BaseFontSize"]);

            // the XAML style resolves {StaticResource Gray-600} against the earlier ThemeColors
            var titleBar = (Style)app.Resources["TitleBarButtonTheme"];
            Assert.Equal(Color.FromHex("#788396"), titleBar.Setters.Single(s => s.Property == Button.TextColorProperty).Value);

            // a style ControlThemes builds in code, applied to a label
            var label = new Label { Style = (Style)app.Resources["IconLabelStyle"] };
            // The font family, centring and grey text all come from IconLabelStyle alone, since
            // the label sets none of them itself.
            Assert.Equal("ALDANIX.ttf#ALDANIX", label.FontFamily);
            Assert.Equal(TextAlignment.Center, label.HorizontalTextAlignment);
            Assert.Equal(Color.Gray, label.TextColor);
        }
    }
}
