/*
 * Shows health information on one page by switching among six category views (problems, allergies,
 * medications, surgical, social Hx and family Hx) that all sit in the CPHealthInformation
 * container. The menu click handler chooses a view from the tapped button's image name. It hides
 * the other views, sets selectedIndex and the page title, and copies the title to the shared
 * SelectedDocumentTitle. When the plus toolbar item is tapped, it reads selectedIndex to decide
 * which BindingModelType goes to the shared add command, so the index and the visible view must
 * stay in step. SetItems puts the plus button back after the social Hx view removes it.
 */
using System;
using Prisalin.WellnessPortal.MyControls.Visual;
using Prisalin.WellnessPortal.Enums;
using Prisalin.WellnessPortal.Templates.SocialHxTemplate;
using Prisalin.WellnessPortal.Templates;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LUMISOFT.MyWellnessPortal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyHealthInformation : ContentPage
    {
        /// <summary>
        /// Index of the visible view, read by the plus item's command: 0 problems, 1 allergies, 2
        /// medications, 3 surgical, 4 social Hx, 5 family Hx. Its default of 0 matches the problems
        /// view shown at start.
        /// </summary>
        private int selectedIndex;
        private readonly ToolbarItem item;
        private readonly ToolbarItem Edititem;

        /// <summary>
        /// One list view per category, each bound to its BindingModelType; the social Hx view is a
        /// separate MySocialHx control.
        /// </summary>
        private readonly HealthInfoList _MyProblemsTemplate = new HealthInfoList(BindingModelType.Problem);
        private readonly HealthInfoList _MyAllergiesTemplate = new HealthInfoList(BindingModelType.Allergy);
        private readonly HealthInfoList _MyMedicationsTemplate = new HealthInfoList(BindingModelType.Medication);
        private readonly HealthInfoList _MyFamilyHxTemplate = new HealthInfoList(BindingModelType.FamilyHx);
        private readonly HealthInfoList _MySurgicalTemplate = new HealthInfoList(BindingModelType.SurgicalHx);
        private readonly MySocialHx _MySocialHxContainer = new MySocialHx();

        public MyHealthInformation()
        {
            InitializeComponent();
           

            Edititem = new ToolbarItem()
            {
                Icon = MyWellness.GetEditItemText(),
                Command = new Command(async () =>
                {
                    return;
                })


            };

            // The plus item maps selectedIndex to a BindingModelType and runs the shared
            // AddCommand with it; index 4 (social Hx) and any other value fall to the default case
            // and add nothing.
            item = new ToolbarItem()
            {
                IconImageSource = "plus",
                Command = new Command(async () =>
                {
                    
                    // The index is read when the item is tapped, not when the command is built, so
                    // it follows later menu changes.
                    switch (this.selectedIndex)
                    {
                        case 0:
                            MyWellness.VMPatientObservationStatic.AddCommand.Execute(BindingModelType.Problem);
                            break;
                        case 1:
                            MyWellness.VMPatientObservationStatic.AddCommand.Execute(BindingModelType.Allergy);
                            break;
                        case 2:
                            MyWellness.VMPatientObservationStatic.AddCommand.Execute(BindingModelType.Medication);
                            break;                        
                        case 5:
                            MyWellness.VMPatientObservationStatic.AddCommand.Execute(BindingModelType.FamilyHx);
                            break;
                        case 3:
                            MyWellness.VMPatientObservationStatic.AddCommand.Execute(BindingModelType.SurgicalHx);
                            break;
                        
                        default:
                            return;
                    }
                })

            };
           // Runs after item is assigned so the toolbar gets the plus button rather than an unset
           // field.
           this.SetItems();

            // Children are added in the same order as the selectedIndex values and all stay in the
            // container; switching views only toggles IsVisible.
            this.CPHealthInformation.Children.Add(this._MyProblemsTemplate);
            this.CPHealthInformation.Children.Add(this._MyAllergiesTemplate);
            this.CPHealthInformation.Children.Add(this._MyMedicationsTemplate);
            this.CPHealthInformation.Children.Add(this._MySurgicalTemplate);
            this.CPHealthInformation.Children.Add(this._MySocialHxContainer);
            this.CPHealthInformation.Children.Add(this._MyFamilyHxTemplate);

            // Start on the problems view, matching selectedIndex's default of 0.
            this._MyProblemsTemplate.IsVisible = true;
            this._MyAllergiesTemplate.IsVisible = false;
            this._MyMedicationsTemplate.IsVisible = false;
            this._MySurgicalTemplate.IsVisible = false;
            this._MySocialHxContainer.IsVisible = false;
            this._MyFamilyHxTemplate.IsVisible = false;
            this.Title = "My Health Problems";
            // Publishes the title to the shared practice-user view model, as the menu handler does
            // after each switch.
            MyWellness.VMPracticeUserStatic.SelectedDocumentTitle = this.Title;
        }

        private async void OnMenu_Clicked(object sender, EventArgs args)
        {
            try
            {
                // The button's image name is the switch key. If sender is not an ExtendedButton
                // the cast yields null, the property access throws, and the empty catch ends the
                // handler with nothing changed.
                var VisTitle = (sender as ExtendedButton).ButtonImage;
                switch (VisTitle)
                {
                    case "MyHealthProblem":
                        _MyProblemsTemplate.IsVisible = true;
                        _MyAllergiesTemplate.IsVisible = false;
                        _MyMedicationsTemplate.IsVisible = false;
                        _MySurgicalTemplate.IsVisible = false;
                        _MySocialHxContainer.IsVisible = false;
                        _MyFamilyHxTemplate.IsVisible = false;
                        // SetItems runs here before selectedIndex is set; the order is harmless
                        // because the plus command reads the index only when tapped.
                        this.SetItems();
                        this.selectedIndex = 0;
                        Title = "My Health Problems";

                        break;
                    case "MyAllergy":
                        this._MyProblemsTemplate.IsVisible = false;
                        this._MyAllergiesTemplate.IsVisible = true;
                        this._MyMedicationsTemplate.IsVisible = false;
                        this._MySurgicalTemplate.IsVisible = false;
                        this._MySocialHxContainer.IsVisible = false;
                        this._MyFamilyHxTemplate.IsVisible = false;
                        this.selectedIndex = 1;
                        this.SetItems();
                        Title = "My Allergies";
                        break;
                    case "MyMedication":
                        this._MyProblemsTemplate.IsVisible = false;
                        this._MyAllergiesTemplate.IsVisible = false;
                        this._MyMedicationsTemplate.IsVisible = true;
                        this._MySurgicalTemplate.IsVisible = false;
                        this._MySocialHxContainer.IsVisible = false;
                        this._MyFamilyHxTemplate.IsVisible = false;
                        this.SetItems();
                        this.selectedIndex = 2;
                        Title = "My Medications";
                        break;
                    case "MySurgical":
                        this._MyProblemsTemplate.IsVisible = false;
                        this._MyAllergiesTemplate.IsVisible = false;
                        this._MyMedicationsTemplate.IsVisible = false;
                        this._MySurgicalTemplate.IsVisible = true;
                        this._MySocialHxContainer.IsVisible = false;
                        this._MyFamilyHxTemplate.IsVisible = false;
                        this.SetItems();
                        this.selectedIndex = 3;
                        Title = "My Surgical";
                        break;
                    case "MySocialHistory":
                        _MyProblemsTemplate.IsVisible = false;
                        _MyAllergiesTemplate.IsVisible = false;
                        _MyMedicationsTemplate.IsVisible = false;
                        _MySurgicalTemplate.IsVisible = false;
                        _MySocialHxContainer.IsVisible = true;
                        _MyFamilyHxTemplate.IsVisible = false;
                        // Social Hx has no add case, so the toolbar is emptied instead of calling
                        // SetItems; choosing any other view restores the plus item.
                        this.ToolbarItems.Clear();
                        this.selectedIndex = 4;
                        Title = "My Social Hx";
                        break;
                    case "MyFamilyHistory":
                        this._MyProblemsTemplate.IsVisible = false;
                        this._MyAllergiesTemplate.IsVisible = false;
                        this._MyMedicationsTemplate.IsVisible = false;
                        this._MySurgicalTemplate.IsVisible = false;
                        this._MySocialHxContainer.IsVisible = false;
                        this._MyFamilyHxTemplate.IsVisible = true;
                        this.SetItems();
                        this.selectedIndex = 5;
                        Title = "My Family Hx";
                        break;
                    case "MyImplantedDevice":
                        // Implanted devices open as a separate page; the visible view, index and
                        // title stay as they were, so the title published below is unchanged.
                        await Navigation.PushAsync(new My_Templates.My_Mis.CtrlImplantedList());
                        break;
                }

                // Runs for every case, including an unmatched image name, which leaves views,
                // index and title untouched.
                MyWellness.VMPracticeUserStatic.SelectedDocumentTitle = this.Title;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Clearing before adding keeps exactly one plus item however often this runs.
        /// </summary>
        private async void SetItems()
        {
            this.ToolbarItems.Clear();
            this.ToolbarItems.Add(this.item);    
        }
    }
}
