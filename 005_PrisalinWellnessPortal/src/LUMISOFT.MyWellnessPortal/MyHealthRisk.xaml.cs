/*
 * Shows a tabbed page of cardiac and diabetic risk with a plus toolbar button. Menu buttons switch
 * the tab, title and SelectedIndex together, and the plus command reads SelectedIndex to choose
 * between running the shared cardiac add command and opening the diabetic add page.
 */
using System;
using LUMISOFT.MyWellnessPortal;
using Prisalin.WellnessPortal.MyControls.Visual;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace LUMISOFT.MyWellnessPortal
{
    public partial class MyHealthRisks : ContentPage
    {
        MyCardiacRisk _MyCardiacRisk;
        MyDiabeticRisk _MyDiabeticRisk ;
        /// <summary>
        /// Defaults to 0, so the plus button acts on cardiac risk until a menu button sets it.
        /// </summary>
        int SelectedIndex;

        public MyHealthRisks()
        {
            InitializeComponent();
            ToolbarItem toolbarItem = new ToolbarItem
            {
                Icon = "plus",
                Command = new Command(async () =>
                {
                    switch (SelectedIndex)
                    {
                        case 0:

                            // Passes the CardiacRisk model type to the shared observation command
                            // instead of navigating.
                            MyWellness.VMPatientObservationStatic.AddCommand.Execute(Prisalin.WellnessPortal.Enums.BindingModelType.CardiacRisk);
                            break;
                        case 1:
                            await Navigation.PushAsync(new AddDiabeticRisk());
                            break;
                        default:
                            break;
                    }

                })

            };
            this.ToolbarItems.Add(toolbarItem);

        }
        void OnMenu_Clicked(object sender, EventArgs args)
        {
            try
            {

                // A sender that is not an ExtendedButton makes this throw, and the empty catch
                // swallows it.
                var id = (sender as ExtendedButton).ButtonImage;

                if (id != null)
                {
                    // Any other image name leaves the title and index unchanged.
                    switch (id)
                    {
                        case "MyCardiacRisk":
                            this.Title = "My Cardiac Risk";
                            HealthRiskTab.SelectedIndex = 0;
                            SelectedIndex = 0;
                            break;
                        case "MyDiabeticRisk":
                            this.Title = "My Diabetic Risk";
                            HealthRiskTab.SelectedIndex = 1;
                            SelectedIndex = 1;
                            break;
                    }

                }

            }
            catch (Exception)
            {

            }
        }
    }
}
