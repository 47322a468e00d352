/*
 * Builds a preventive care tile for one binding model type by reading that type's
 * BiometricInfoAttribute and copying its values into the tile's image, header and empty-state
 * title.
 */
using Prisalin.WellnessPortal.Enums;
using LUMISOFT.MyWellnessPortal;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Prisalin.WellnessPortal.MyModels;

namespace Prisalin.WellnessPortal.MyViews.My_Preventive_Care.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PreventiveCareTile
    {
        public PreventiveCareTile(BindingModelType bindingModelType)
        {
            // Must run before the assignments below, because it creates ImageName, Header and
            // EmptyTemplateView.
            InitializeComponent();

            var info = bindingModelType.GetAttribute<BiometricInfoAttribute>();

            ImageName.Source = info.Heading;
            Header.Text = info.Title;
            EmptyTemplateView.Title = info.Title;
        }
    }
}
