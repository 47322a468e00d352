/*
 * Hosts a hypertension panel and a diabetes panel in the same layout and shows one at a time, with
 * two toolbar buttons whose action depends on the visible panel. A tile click passes the clicked
 * button's image name to ProcessTiles, which stores it in CurrentTile and toggles the panels'
 * visibility. The plus and list commands read CurrentTile and the visible panel's Index when
 * tapped, so the same buttons add or list different observation types.
 */
using Syncfusion.XForms.Graphics;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Prisalin.WellnessPortal.MyControls.Visual;
using Prisalin.WellnessPortal.MyViews.My_Vitals.ReadingTemplate;
using Prisalin.WellnessPortal.Enums;
namespace LUMISOFT.MyWellnessPortal
{
    public partial class MyHealthManagement : ContentPage
    {
        /// <summary>
        /// Its Index decides the plus action: 1 opens the medicine page and 0 adds a blood pressure
        /// reading.
        /// </summary>
        private  readonly MyHypertensionContainer _MyHypertensionContainer;
        private  readonly MyDiabetesContainer _MyDiabetesContainer;
        private readonly ToolbarItem item;
        private readonly ToolbarItem ListItem;
        /// <summary>
        /// Any value other than "MyHypertension" makes both toolbar commands take the diabetes
        /// branch.
        /// </summary>
        public string CurrentTile { get; set; }
        public MyHealthManagement ()
        {
            InitializeComponent ();
            // Both containers must exist before ProcessTiles runs, because it sets their
            // IsVisible. Both stay in CPHealthManagement, and only their visibility changes.
            _MyHypertensionContainer = new MyHypertensionContainer();
            _MyDiabetesContainer = new MyDiabetesContainer();
            CPHealthManagement.Children.Add(_MyHypertensionContainer);
            CPHealthManagement.Children.Add(_MyDiabetesContainer);

            //default tile
            CurrentTile = "MyDiabetes"; 
            // Starts with the diabetes panel visible and the hypertension panel hidden.
            ProcessTiles(CurrentTile);

            #region Toolbar

            item = new ToolbarItem()
            {
                IconImageSource = "plus",
                Command = new Command(async () =>
                {
                    // CurrentTile is read at tap time, not at construction, so switching tiles
                    // changes what this same button does.
                    if (CurrentTile== "MyHypertension")
                    {
                        if (_MyHypertensionContainer.Index == 1)
                        {
                          await  Navigation.PushAsync(new AddDiseaseMedicine("Hypertension"));
                        }
                      
                        // The two checks are separate, so an Index other than 0 or 1 leaves the
                        // tap with no effect.
                        if(_MyHypertensionContainer.Index == 0)
                        {
                            MyWellness.VMPatientObservationStatic.AddCommand.Execute(BindingModelType.BloodPressure);
                        }
                    }
                    else
                    {
                        // Indexes 0 and 1 both add a blood glucose reading. Any index outside 0 to
                        // 5 matches no case, and nothing happens.
                        switch (_MyDiabetesContainer.Index)
                        {
                            case 0:
                                MyWellness.VMPatientObservationStatic.AddCommand.Execute(BindingModelType.BloodGlucose);
                                break;
                            case 1:
                                MyWellness.VMPatientObservationStatic.AddCommand.Execute(BindingModelType.BloodGlucose);
                                break;
                            case 2:
                                MyWellness.VMPatientObservationStatic.AddCommand.Execute(BindingModelType.SugarControl);
                                break;
                            case 3:
                                MyWellness.VMPatientObservationStatic.AddCommand.Execute(BindingModelType.EyeExam);
                                break;
                            case 4:
                                MyWellness.VMPatientObservationStatic.AddCommand.Execute(BindingModelType.FootExam);
                                break;
                            case 5:
                                MyWellness.VMPatientObservationStatic.AddCommand.Execute(BindingModelType.KidneyDisease);
                                break;
                        }
                      
                    }
                })
            };

            ListItem = new ToolbarItem()
            {
                IconImageSource = "List",
                Command = new Command(async () =>
                {
                    if (CurrentTile == "MyHypertension")
                    {
                        // The hypertension list ignores the container's Index and always shows
                        // blood pressure readings.
                        await Navigation.PushAsync(new ReadingDetails(BindingModelType.BloodPressure, MyWellness.VmObservationStatic.BloodPressure));
                    }
                    else
                    {
                        // Only indexes 0, 1 and 2 navigate. Every other index ends the command
                        // without opening a page.
                        switch (_MyDiabetesContainer.Index)
                        {
                            case 0:
                            case 1:                             
                                await Navigation.PushAsync(new ReadingDetails(BindingModelType.BloodGlucose, MyWellness.VmObservationStatic.BloodGlucose));
                                break;
                            case 2:
                                await Navigation.PushAsync(new ReadingDetails(BindingModelType.SugarControl, MyWellness.VmObservationStatic.SugarControl));
                                break;
                            case 3:
                            case 4:
                            case 5:
                            case 6:
                                break;                      
                        }
             
                    }             
                })
            };


            // The list item is added before the plus item, so it comes first in the toolbar's
            // collection.
            ToolbarItems.Add(ListItem);
            ToolbarItems.Add(item);
            #endregion

        }
        private async void ProcessTiles(string TileName)
        {
            // CurrentTile is updated even for an unmatched name. In that case visibility stays as
            // it was, but the toolbar treats the page as diabetes.
            CurrentTile = TileName;
            switch (TileName)
            {
                case "MyDiabetes":
                    _MyHypertensionContainer.IsVisible = false;
                    _MyDiabetesContainer.IsVisible = true;
                    break;
                case "MyHypertension":
                    _MyDiabetesContainer.IsVisible = false;
                    _MyHypertensionContainer.IsVisible = true;
                    break;

                default:
                    break;
            }
        }
        #region Tiles Event
        private void OnMenu_Clicked(object sender, EventArgs args)
        {
            // The button's image name doubles as the tile name, so it must equal "MyDiabetes" or
            // "MyHypertension" to switch panels. If the sender isn't an ExtendedButton, the cast
            // yields null and reading ButtonImage throws.
            string s = (sender as ExtendedButton).ButtonImage;
               ProcessTiles(s);
        }
        #endregion
    }
}
