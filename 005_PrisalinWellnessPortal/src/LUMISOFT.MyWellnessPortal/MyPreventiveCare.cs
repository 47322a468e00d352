/*
 * Shows a page with six preventive-care panels, one at a time, and routes its two toolbar actions
 * to whichever panel is showing. A menu button's image name goes through ProcessTiles, which makes
 * one panel visible and records its position in SelectedIndex. The list and add toolbar commands
 * read that shared index to choose a details page or an add request. The constructor builds the
 * panels, adds them to the container and opens on the immunization panel. Each time the page
 * appears, five panels are bound again to the current values from the shared observation view
 * model.
 */
using System;
using Prisalin.WellnessPortal.MyViews.My_Vitals.ReadingTemplate;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Templates = Prisalin.WellnessPortal.MyViews.My_Preventive_Care.Templates;

namespace LUMISOFT.MyWellnessPortal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyPreventiveCare : ContentPage
    {
        /// <summary>
        /// Position of the visible panel: 0 mammography, 1 Pap smear, 2 colonoscopy, 3
        /// immunization, 4 osteoporosis, 5 prostate screening. The constructor sets it to 3 through
        /// ProcessTiles, and both toolbar commands branch on it.
        /// </summary>
        int SelectedIndex;
            /// <summary>
            /// Takes the menu button's ButtonImage text as the panel key.
            /// </summary>
            private void OnMenu_Clicked(object sender, EventArgs args)
            {
            // If the sender is not an ExtendedButton, the `as` cast yields null and reading
            // ButtonImage throws. The empty catch swallows that and any exception from
            // ProcessTiles, so the visible panel stays as it was.
            try
            {
                string ButtonImage = (sender as Prisalin.WellnessPortal.MyControls.Visual.ExtendedButton).ButtonImage;
                ProcessTiles(ButtonImage);
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Each case shows exactly one of the six panels and hides the rest, so the container never
        /// shows two at once. A key that matches no case, including null, changes neither
        /// visibility nor SelectedIndex.
        /// </summary>
        void ProcessTiles(string Menu)
        {
            switch (Menu)
            {
                case "Mammography":
                    _MyMammography.IsVisible = true;
                    _MyPapSmear.IsVisible = false;
                    _MyColonoscopy.IsVisible = false;
                    _MyVaccination.IsVisible = false;
                    _MyProstateScreening.IsVisible = false;
                    _MyOsteoporosis.IsVisible = false;
                    SelectedIndex = 0;
                    break;
                case "PapSmear":
                    _MyMammography.IsVisible = false;
                    _MyPapSmear.IsVisible = true;
                    _MyColonoscopy.IsVisible = false;
                    _MyVaccination.IsVisible = false;
                    _MyProstateScreening.IsVisible = false;
                    _MyOsteoporosis.IsVisible = false;
                    SelectedIndex = 1;
                    break;
                case "Colonoscopy":
                    _MyMammography.IsVisible = false;
                    _MyPapSmear.IsVisible = false;
                    _MyColonoscopy.IsVisible = true;
                    _MyVaccination.IsVisible = false;
                    _MyProstateScreening.IsVisible = false;
                    _MyOsteoporosis.IsVisible = false;
                    SelectedIndex = 2;
                    break;
                // The immunization key is "MyImmunization", not "Immunization", so a button image
                // must carry this exact text to reach index 3.
                case "MyImmunization":
                    _MyMammography.IsVisible = false;
                    _MyPapSmear.IsVisible = false;
                    _MyColonoscopy.IsVisible = false;
                    _MyVaccination.IsVisible = true;
                    _MyProstateScreening.IsVisible = false;
                    _MyOsteoporosis.IsVisible = false;
                    SelectedIndex = 3;
                    break;
                case "Osteoporosis":
                    _MyMammography.IsVisible = false;
                    _MyPapSmear.IsVisible = false;
                    _MyColonoscopy.IsVisible = false;
                    _MyVaccination.IsVisible = false;
                    _MyOsteoporosis.IsVisible = true;
                    _MyProstateScreening.IsVisible = false;
                    SelectedIndex = 4;
                    break;
                case "ProstateScreening":
                    _MyMammography.IsVisible = false;
                    _MyPapSmear.IsVisible = false;
                    _MyColonoscopy.IsVisible = false;
                    _MyVaccination.IsVisible = false;
                    _MyOsteoporosis.IsVisible = false;
                    _MyProstateScreening.IsVisible = true;
                    SelectedIndex = 5;
                    break;
            }
        }

        /// <summary>
        /// Field initializers run before the constructor body, so all six panels already exist when
        /// the constructor adds them to the container.
        /// </summary>
        readonly Templates.PreventiveCareTile _MyMammography = new Templates.PreventiveCareTile(Prisalin.WellnessPortal.Enums.BindingModelType.Mammography);
        readonly Templates.PreventiveCareTile _MyPapSmear = new Templates.PreventiveCareTile(Prisalin.WellnessPortal.Enums.BindingModelType.PapSmear);
        readonly Templates.PreventiveCareTile _MyColonoscopy = new Templates.PreventiveCareTile(Prisalin.WellnessPortal.Enums.BindingModelType.Colonoscopy);
        /// <summary>
        /// The immunization panel is a MyImmunization rather than a PreventiveCareTile, and
        /// OnAppearing does not rebind it.
        /// </summary>
        readonly MyImmunization _MyVaccination = new MyImmunization();
        readonly Templates.PreventiveCareTile _MyOsteoporosis = new Templates.PreventiveCareTile(Prisalin.WellnessPortal.Enums.BindingModelType.Osteoporosis);
        readonly Templates.PreventiveCareTile _MyProstateScreening = new Templates.PreventiveCareTile(Prisalin.WellnessPortal.Enums.BindingModelType.ProstateScreening);
        public MyPreventiveCare()
        {
            InitializeComponent();
            // The "List" toolbar item opens a ReadingDetails page for the panel's observation
            // type. Index 3 has no case here, so tapping it on the immunization panel pushes
            // nothing.
            ToolbarItem Details = new ToolbarItem 
            {
                Icon = "List",
                Command = new Command(async () => {
                    switch (SelectedIndex)
                    {
                        case 0:
                            await Navigation.PushAsync(new ReadingDetails(Prisalin.WellnessPortal.Enums.BindingModelType.Mammography));
                            break;
                        case 1:
                            await Navigation.PushAsync(new ReadingDetails(Prisalin.WellnessPortal.Enums.BindingModelType.PapSmear));
                            break;
                        case 2:
                            await Navigation.PushAsync(new ReadingDetails(Prisalin.WellnessPortal.Enums.BindingModelType.Colonoscopy));
                            break;
                        case 4:
                            await Navigation.PushAsync(new ReadingDetails(Prisalin.WellnessPortal.Enums.BindingModelType.Osteoporosis));
                            break;
                        case 5:
                            await Navigation.PushAsync(new ReadingDetails(Prisalin.WellnessPortal.Enums.BindingModelType.ProstateScreening));
                            break;
                    }
                }
            ),};
            ToolbarItems.Add(Details);
            // Panels are added in the same order as their SelectedIndex values, 0 through 5.
            CPPreventiveCare.Children.Add(_MyMammography);
            CPPreventiveCare.Children.Add(_MyPapSmear);
            CPPreventiveCare.Children.Add(_MyColonoscopy);
            CPPreventiveCare.Children.Add(_MyVaccination);
            CPPreventiveCare.Children.Add(_MyOsteoporosis);
            CPPreventiveCare.Children.Add(_MyProstateScreening);

            // This sets only five panels and leaves prostate screening visible.
            // ProcessTiles("MyImmunization") at the end of the constructor resets all six anyway.
            _MyMammography.IsVisible = false;
            _MyPapSmear.IsVisible = false;
            _MyColonoscopy.IsVisible = false;
            _MyVaccination.IsVisible = true;
            _MyOsteoporosis.IsVisible = false;
            // The "plus" item sits in the secondary toolbar area and asks the patient-observation
            // view model to add an entry of the visible panel's type.
            ToolbarItems.Add(new ToolbarItem 
            {
                Icon = "plus",
                Order=ToolbarItemOrder.Secondary,
                Command = new Command(async o => {
                    switch (SelectedIndex)
                    {
                        case 0:
                            MyWellness.VMPatientObservationStatic.AddCommand.Execute(Prisalin.WellnessPortal.Enums.BindingModelType.Mammography);
                            break;
                        case 1:
                            MyWellness.VMPatientObservationStatic.AddCommand.Execute(Prisalin.WellnessPortal.Enums.BindingModelType.PapSmear);
                            break;
                        case 2:
                            MyWellness.VMPatientObservationStatic.AddCommand.Execute(Prisalin.WellnessPortal.Enums.BindingModelType.Colonoscopy);
                            break;
                        case 3:
                            // DisplayActionSheet returns the chosen button's text, or "Cancel"
                            // when dismissed, so cancelling matches neither inner case and does
                            // nothing.
                            var action = await DisplayActionSheet("Select Option:", "Cancel", null, new string[] { "Manual Entry", "Upload Document"});
                            switch (action)
                            {
                                case "Manual Entry":
                                    // Marks the coming entry as a new immunization before the add
                                    // command runs, so code reading this property sees it already
                                    // set.
                                    IsNewImmunization = true;
                                    MyWellness.VMPatientObservationStatic.AddCommand.Execute(Prisalin.WellnessPortal.Enums.BindingModelType.Immunization);
                                    break;
                                case "Upload Document":
                                    // The uploader receives a numeric code and the "Immunization"
                                    // label; their meaning lies in DocumentUploader.
                                    await Navigation.PushAsync(new DocumentUploader(11, "Immunization"));
                                    break;
                            }
                            break;
                        case 4:
                            MyWellness.VMPatientObservationStatic.AddCommand.Execute(Prisalin.WellnessPortal.Enums.BindingModelType.Osteoporosis);
                            break;
                        case 5:
                            MyWellness.VMPatientObservationStatic.AddCommand.Execute(Prisalin.WellnessPortal.Enums.BindingModelType.ProstateScreening);
                            break;
                    }
                }
            ),});
            // Opens on the immunization panel with SelectedIndex 3. Until this line SelectedIndex
            // holds the int default 0.
            ProcessTiles("MyImmunization");
        }

        /// <summary>
        /// Set only by the "Manual Entry" choice of the add command; nothing on this page resets it
        /// to false.
        /// </summary>
        public bool IsNewImmunization { get; set; }
        /// <summary>
        /// Runs on every appearance, including a return from a pushed ReadingDetails or
        /// DocumentUploader page, so the five tiles show the view model's current values.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            _MyMammography.BindingContext = MyWellness.VmObservationStatic.CurrentMammography;
            _MyPapSmear.BindingContext = MyWellness.VmObservationStatic.CurrentPapSmear;
            _MyProstateScreening.BindingContext = MyWellness.VmObservationStatic.CurrentProstateScreening;
            _MyColonoscopy.BindingContext = MyWellness.VmObservationStatic.CurrentColonoscopy;
            _MyOsteoporosis.BindingContext = MyWellness.VmObservationStatic.CurrentOsteoporosis;
        }
    }
}
