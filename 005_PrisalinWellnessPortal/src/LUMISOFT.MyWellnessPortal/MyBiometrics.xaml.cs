/*
 * Code-behind for a tabbed biometrics page. Tapping a tile selects the matching tab and records
 * the tile name in CurrentTile. Two toolbar items act on that state. The plus item adds a reading
 * for the selected tab's index through a shared view model. The list item opens a ReadingDetails
 * page chosen by the last tapped tile.
 */
using System;
using System.Collections.Generic;
using Prisalin.WellnessPortal.MyViews.My_Vitals.ReadingTemplate;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LUMISOFT.MyWellnessPortal {
    public partial class MyBiometrics : ContentPage {
        /// <summary>
        /// Both items are built once in the constructor and reused whenever the toolbar is
        /// refilled.
        /// </summary>
        readonly ToolbarItem item, listItem;

        /// <summary>
        /// Expects the sender to be an ExtendedButton whose ButtonImage names the tile. CurrentTile
        /// is set even for an unknown name, and in that case the tab is left unchanged.
        /// </summary>
        async void OnMenu_Clicked(object sender, EventArgs e) {
            var button = sender as Prisalin.WellnessPortal.MyControls.Visual.ExtendedButton;
            var buttonImage = button.ButtonImage;
            CurrentTile = buttonImage;          

            switch (buttonImage) {
                case "MyHeartRate":
                    HealthRiskTab.SelectedIndex = 0;
                    break;
                case "MyBloodPressure":
                    HealthRiskTab.SelectedIndex = 1;
                    break;
                case "MyTemperature":
                    HealthRiskTab.SelectedIndex = 2;
                    break;
                case "MyRespiratoryRate":
                    HealthRiskTab.SelectedIndex = 3;
                    break;
                case "MyBodyWeight":
                    HealthRiskTab.SelectedIndex = 4;
                    break;
                // The plus command has no case for index 5, so on this tab it adds nothing.
                case "MyDevice":
                    HealthRiskTab.SelectedIndex = 5;
                    break;
            }
        }

        /// <summary>
        /// Holds the name of the last tapped tile, not the current tab. The list command does
        /// nothing until a tile has been tapped.
        /// </summary>
        public string CurrentTile { get; set; }
        public int SelectedIndex { get; set; }

        public bool IsFirstTimeLoading { get; set; }

        /// <summary>
        /// Re-adds the items only when the toolbar is empty, so they are never duplicated. It keeps
        /// the constructor's order: list first, then plus.
        /// </summary>
        private void UpdateNavigation() {
            if (ToolbarItems.Count == 0) {
                ToolbarItems.Add(listItem);
                ToolbarItems.Add(item);
            }
        }

        /// <summary>
        /// Returns to the previous page on the navigation stack.
        /// </summary>
        async void HeaderTitleBar_Clicked(System.Object sender, System.EventArgs e) {
            await Navigation.PopAsync();
        }

        /// <summary>
        /// InitializeComponent runs first, so HealthRiskTab and its items exist before any toolbar
        /// command can read them.
        /// </summary>
        public MyBiometrics() {           
            InitializeComponent();

            item = new ToolbarItem {
                Icon = "plus",
                Command = new Command(async () => {
                    switch (HealthRiskTab.SelectedIndex) {
                        case 0:
                            MyWellness.VMPatientObservationStatic.AddCommand.Execute(Prisalin.WellnessPortal.Enums.BindingModelType.HeartRate);
                            break;
                        case 1:
                            MyWellness.VMPatientObservationStatic.AddCommand.Execute(Prisalin.WellnessPortal.Enums.BindingModelType.BloodPressure);
                            break;
                        case 2:
                            MyWellness.VMPatientObservationStatic.AddCommand.Execute(Prisalin.WellnessPortal.Enums.BindingModelType.Temperature);
                            break;
                        case 3:
                            MyWellness.VMPatientObservationStatic.AddCommand.Execute(Prisalin.WellnessPortal.Enums.BindingModelType.RespiratoryRate);
                            break;
                        case 4: // the body-weight tab's rotator shows the activity tile and chart at 3 and 4
                            // Reads the rotator position from the body-weight tab's container. For
                            // example, Index 3 adds an Activity reading, while Index 2 adds a
                            // BodyWeight reading.
                            var bodyWeightIndex = ((MyBodyWeightContainer)HealthRiskTab.Items[4].Content).Index;
                            MyWellness.VMPatientObservationStatic.AddCommand.Execute(bodyWeightIndex == 3 || bodyWeightIndex == 4 ? Prisalin.WellnessPortal.Enums.BindingModelType.Activity : Prisalin.WellnessPortal.Enums.BindingModelType.BodyWeight);
                            break;
                    }
                })
            };

            listItem = new ToolbarItem {
                IconImageSource = "List",
                Command = new Command(async () => {
                    // Only four tiles have a case here, so for MyBodyWeight or MyDevice no details
                    // page is pushed. Each pushed page gets the matching reading type and that
                    // type's data from the shared observation view model.
                    switch (CurrentTile) {
                        case "MyHeartRate":
                            await Navigation.PushAsync(new ReadingDetails(Prisalin.WellnessPortal.Enums.BindingModelType.HeartRate, MyWellness.VmObservationStatic.HeartRate));
                            break;
                        case "MyBloodPressure":
                            await Navigation.PushAsync(new ReadingDetails(Prisalin.WellnessPortal.Enums.BindingModelType.BloodPressure, MyWellness.VmObservationStatic.BloodPressure));
                            break;
                        case "MyTemperature":
                            await Navigation.PushAsync(new ReadingDetails(Prisalin.WellnessPortal.Enums.BindingModelType.Temperature, MyWellness.VmObservationStatic.Temperature));
                            break;
                        case "MyRespiratoryRate":
                            await Navigation.PushAsync(new ReadingDetails(Prisalin.WellnessPortal.Enums.BindingModelType.RespiratoryRate, MyWellness.VmObservationStatic.RespiratoryRate));
                            break;
                    }
                })
            };
          
            // The list item is added before the plus item, the same order UpdateNavigation uses.
            ToolbarItems.Add(listItem);
            ToolbarItems.Add(item);
        }
    }
}
