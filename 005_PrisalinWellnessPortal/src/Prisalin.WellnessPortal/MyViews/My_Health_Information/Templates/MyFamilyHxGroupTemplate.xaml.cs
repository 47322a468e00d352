/*
 * Code-behind for a Xamarin.Forms view whose layout lives in its paired XAML and is compiled at
 * build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

#pragma warning disable CS0108 // Member hides inherited member; missing new keyword

namespace Prisalin.WellnessPortal.MyViews.My_Health_Information.Templates
{
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class MyFamilyHxGroupTemplate : ContentView
    {
        public MyFamilyHxGroupTemplate()
        {
            // Builds the children declared in the XAML; without this call the view stays empty.
            InitializeComponent ();
        }
    }
}
