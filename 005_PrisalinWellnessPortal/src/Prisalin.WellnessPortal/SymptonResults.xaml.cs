/*
 * Shows the diagnoses from a result as a list filtered by a four-way segmented control, and opens
 * a resources page for a tapped diagnosis. The constructor stores the full list, applies the
 * current filter and wires the tap handler; each selection change runs the same filter again over
 * the stored list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisalin.WellnessPortal.MyControls.Visual;
using Prisalin.WellnessPortal.MyHelper;
using Rg.Plugins.Popup.Extensions;
using Syncfusion.XForms.Buttons;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Prisalin.WellnessPortal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SymptonResults : ContentPage
    {
        /// <summary>
        /// Full unfiltered list; every filter reads from it.
        /// </summary>
        public List<Diagnosis> _DiagnosisResult { get; set; }
        public SymptonResults(DiagnosisResult diagnosisResult)
        {
            InitializeComponent();
            // Label order matches the indexes FilterDx tests: 0 common, 1 top 10, 2 red flag, 3
            // all.
            SegmentedControl.ItemsSource = new List<string>() { "Common","Top 10", "Red Flag", "All" };
            _DiagnosisResult = diagnosisResult.DiagnosisChecklist.Diagnosis;
            // Fills the list for the initial SelectedIndex before any selection event fires.
            FilterDx();

            DxListView.ItemTapped += DxListView_ItemTapped;

        }

        private async void DxListView_ItemTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            var Dx = e.ItemData as Diagnosis;
            await Navigation.PushAsync(new SymptomResources(Dx));
        }

        private void SegmentedControl_SelectionChanged(object sender, Syncfusion.XForms.Buttons.SelectionChangedEventArgs e)
        {
            FilterDx();
        }
        private void FilterDx()
        {
            try
            {
                if (SegmentedControl.SelectedIndex == 0)
                {
                    DxListView.ItemsSource = _DiagnosisResult.Where(t => t.CommonDiag).ToList();
                }
                else if (SegmentedControl.SelectedIndex == 2)
                {
                    DxListView.ItemsSource = _DiagnosisResult.Where(t => t.RedFlag).ToList();
                }
                else if (SegmentedControl.SelectedIndex == 3)
                {
                    DxListView.ItemsSource = _DiagnosisResult;
                }
                else if (SegmentedControl.SelectedIndex == 1)
                {
                    // Takes the ten lowest diagnoses_id values; a list of 4 items shows all 4.
                    DxListView.ItemsSource = _DiagnosisResult.OrderBy(en => en.diagnoses_id).Take(10).ToList();
                }
                else
                {
                    // Any other index, such as -1 with nothing selected, empties the list.
                    DxListView.ItemsSource = null;
                }
            }
            catch
            {
            }

        }

        private async void BtnWhatsNext_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new Triage());
        }
    }
}
