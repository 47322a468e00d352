/*
 * Builds a Xamarin.Forms resource dictionary whose entries come from its linked XAML, loaded into
 * this instance at runtime, while a nested scope type holds parent values and the owning
 * dictionary.
 */
namespace Prisalin.WellnessPortal.Styles {
    [global::Xamarin.Forms.Xaml.XamlFilePathAttribute("D:\\PrisalinProjects\\aldanix\\Prisalin.WellnessPortal\\Prisalin.WellnessPortal\\Styles\\AppControlStyle.xaml")]
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class AppControlStyle : global::Xamarin.Forms.ResourceDictionary {
        private void __InitComponentRuntime() {
            // Finds the XAML tied to this type and fills this dictionary instance with its
            // resources.
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(global::Prisalin.WellnessPortal.Styles.AppControlStyle));
        }
        private sealed partial class ParentValueScope {
            internal object[] parentValues;
            internal AppControlStyle root;
            public ParentValueScope() {
            }
        }
    }
}
