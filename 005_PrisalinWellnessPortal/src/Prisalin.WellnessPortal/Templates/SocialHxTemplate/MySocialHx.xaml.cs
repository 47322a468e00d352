/*
 * Builds a view that pages through four social-history panels (smoking, alcohol, drugs and
 * exercise) in a Syncfusion rotator created in code once the XAML is loaded.
 */
using Syncfusion.SfRotator.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Prisalin.WellnessPortal.Templates.SocialHxTemplate
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MySocialHx : ContentView
    {
        public MySocialHx()
        {
            // Loads the XAML first, so anything it places in this view is already set before the
            // rotator replaces it below.
            InitializeComponent();
            SfRotator rotator = new SfRotator()
            {
                BackgroundColor = Color.Transparent,
                Margin = 0,
                DataSource = new System.Collections.Generic.List<Syncfusion.SfRotator.XForms.SfRotatorItem>()
                {
                    new Syncfusion.SfRotator.XForms.SfRotatorItem()
                    {
                        // Each item wraps one panel, and the rotator shows them in list order.
                        ItemContent=new  MyViews.My_Health_Information.SocialHxTemplate.SmokingTemplate()
                    },
                    new Syncfusion.SfRotator.XForms.SfRotatorItem()
                    {
                        ItemContent=new  MyViews.My_Health_Information.SocialHxTemplate.AlcoholTemplate()
                    },
                    new Syncfusion.SfRotator.XForms.SfRotatorItem()
                    {
                        ItemContent=new  MyViews.My_Health_Information.SocialHxTemplate.DrugTemplate()
                    },
                    new Syncfusion.SfRotator.XForms.SfRotatorItem()
                    {
                        ItemContent=new  MyViews.My_Health_Information.SocialHxTemplate.ExcerciseTemplate()
                    }
                }
            };
            // Assigning Content discards any content the XAML set, leaving the rotator as the only
            // thing this view displays.
            Content = rotator;
        }
    }
}
