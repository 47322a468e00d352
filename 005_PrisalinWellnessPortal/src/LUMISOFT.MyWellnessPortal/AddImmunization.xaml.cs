/*
 * Defines the Add Vaccine content page, with a generated InitializeComponent and a runtime
 * XAML-loading helper.
 */
namespace LUMISOFT.MyWellnessPortal {
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    
    
    [Xamarin.Forms.Xaml.XamlFilePathAttribute("D:\\PrisalinProjects\\aldanix\\Prisalin.WellnessPortal\\Prisalin.WellnessPortal\\MyViews\\My Health Inf" +
        "ormation\\AddImmunization.xaml")]
    [Xamarin.Forms.Xaml.XamlCompilationAttribute(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public class AddImmunization : global::Xamarin.Forms.ContentPage {
        
        public AddImmunization() {
        }
        
        /// <summary>
        /// Runtime XAML loading takes priority when a resource loader or file provider can supply
        /// content; otherwise the page gets a name scope and the title "Add Vaccine" set in code.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private void InitializeComponent() {
            if (global::Xamarin.Forms.Internals.ResourceLoader.CanProvideContentFor(new global::Xamarin.Forms.Internals.ResourceLoader.ResourceLoadingQuery {
                AssemblyName = global::Xamarin.Forms.Internals.IntrospectionExtensions.GetTypeInfo(typeof(global::LUMISOFT.MyWellnessPortal.AddImmunization)).Assembly.GetName(), 
                ResourcePath = "MyViews/My Health Information/AddImmunization.xaml", 
                Instance = this,}
)) {
                this.__InitComponentRuntime();
                return;
            }
            if ((global::Xamarin.Forms.Xaml.Internals.XamlLoader.XamlFileProvider != null)) {
                if ((global::Xamarin.Forms.Xaml.Internals.XamlLoader.XamlFileProvider(this.GetType()) != null)) {
                    this.__InitComponentRuntime();
                    return;
                }
            }
            global::LUMISOFT.MyWellnessPortal.AddImmunization xamlItem = this;
            global::Xamarin.Forms.Internals.INameScope nameScope = ((global::Xamarin.Forms.Internals.INameScope)(global::Xamarin.Forms.Internals.NameScope.GetNameScope(xamlItem)));
            if ((nameScope == null)) {
                nameScope = new global::Xamarin.Forms.Internals.NameScope();
            }
            global::Xamarin.Forms.Internals.NameScope.SetNameScope(xamlItem, nameScope);
            this.SetValue(global::Xamarin.Forms.Page.TitleProperty, "Add Vaccine");
            Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(xamlItem, new global::System.Uri(@"MyViews/My Health Information/AddImmunization.xaml", global::System.UriKind.Relative), 2, 2);
        }
        
        private void __InitComponentRuntime() {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(AddImmunization));
        }
    }
}
