/*
 * Builds a tabbed summary page in two ways. Each constructor runs InitializeComponent, sets the
 * title, adds a Close toolbar item that pops this page, and adds one or two summary tabs built
 * from the given description.
 */
namespace LUMISOFT.MyWellnessPortal {
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    
    
    [Xamarin.Forms.Xaml.XamlFilePathAttribute("D:\\PrisalinProjects\\aldanix\\Prisalin.WellnessPortal\\Prisalin.WellnessPortal\\MyViews\\My Health Ed" +
        "ucation\\SummaryDetails.xaml")]
    public class SummaryDetails : global::Xamarin.Forms.TabbedPage {
        
        public SummaryDetails(string code, string type, string language, string Description) {
            this.InitializeComponent();
            this.Title = "My Summary";
            this.Children.Add(new ViewSummaryResource(code, type, language, Description));
            // Any language other than "en", null included, adds a second native-language tab: "en"
            // gives one tab, while "fr" gives two.
            if (language != "en") {
                this.Children.Add(new ViewSummaryResourceNativeLanguage(Description, language));
            }
            ToolbarItem tbClose = new ToolbarItem { Text = "Close" };
            // PopAsync is not awaited, so the command returns before the pop finishes.
            tbClose.Command = new Command(() =>
            {
                this.Navigation.PopAsync();
            });

            this.ToolbarItems.Add(tbClose);


        }


        /// <summary>
        /// Builds only the single summary tab, and adds the toolbar item before the tab instead of
        /// after it.
        /// </summary>
        public SummaryDetails(string Description) {
            this.InitializeComponent();
            this.Title = "My Summary";
            ToolbarItem tbClose = new ToolbarItem { Text = "Close" };
            tbClose.Command = new Command(() =>
            {
                this.Navigation.PopAsync();
            });

            this.ToolbarItems.Add(tbClose);
            this.Children.Add(new ViewSummaryResource(Description));
        }
        
        /// <summary>
        /// If no resource or file provider can supply the XAML, only a name scope and source info
        /// are set.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private void InitializeComponent() {
            if (global::Xamarin.Forms.Internals.ResourceLoader.CanProvideContentFor(new global::Xamarin.Forms.Internals.ResourceLoader.ResourceLoadingQuery {
                AssemblyName = global::Xamarin.Forms.Internals.IntrospectionExtensions.GetTypeInfo(typeof(global::LUMISOFT.MyWellnessPortal.SummaryDetails)).Assembly.GetName(), 
                ResourcePath = "MyViews/My Health Education/SummaryDetails.xaml", 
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
            global::LUMISOFT.MyWellnessPortal.SummaryDetails xamlItem = this;
            global::Xamarin.Forms.Internals.INameScope nameScope = ((global::Xamarin.Forms.Internals.INameScope)(global::Xamarin.Forms.Internals.NameScope.GetNameScope(xamlItem)));
            if ((nameScope == null)) {
                nameScope = new global::Xamarin.Forms.Internals.NameScope();
            }
            global::Xamarin.Forms.Internals.NameScope.SetNameScope(xamlItem, nameScope);
            Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(xamlItem, new global::System.Uri(@"MyViews/My Health Education/SummaryDetails.xaml", global::System.UriKind.Relative), 2, 2);
        }
        
        private void __InitComponentRuntime() {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(SummaryDetails));
        }
    }
}
