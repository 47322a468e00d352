/*
 * Shows a health education page where one of three tiles is visible at a time: a summary of the
 * patient's problems, internet resources, or multimedia resources. The constructor first fills a
 * shared static summary collection with problem descriptions. It then builds the three tiles from
 * shared static lists and adds them to CPHealthEducation, leaving only the summary visible. Button
 * clicks switch the visible tile by the button's image name and record the choice in
 * SelectedIndex.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using LUMISOFT.MyWellnessPortal.Model;

namespace LUMISOFT.MyWellnessPortal
{
    public partial class MyHealthEducation : ContentPage
    {
        /// <summary>
        /// Index of the visible tile: 0 summary, 1 internet, 2 multimedia.
        /// </summary>
        int SelectedIndex;

        readonly HealthEducationTile _MyInternetResources;
        readonly HealthEducationTile _MyMultimediaResources;
        readonly SummaryTile _MySummary;
        public void LoadSummaryInfoData()
        {
            // A fresh collection replaces the old one, so calling this again does not duplicate
            // entries; two problems give two entries, each with only Description set.
            MyWellness.VMPatientEducationalResourceStatic.MySummary = new System.Collections.ObjectModel.ObservableCollection<PatientEducationalResource>();
            foreach (Problem p in MyWellness.VMPatientHealthStatic.PatientHealth.Problem)
            {
                MyWellness.VMPatientEducationalResourceStatic.MySummary.Add(new PatientEducationalResource()
                {
                    Description = p.Description
                });
            }
        }

        async void OnButtonClick(Object sender, EventArgs args)
        {
            try
            {
                // The ButtonImage string picks the tile, and an unmatched value leaves visibility
                // unchanged; a sender that is not an ExtendedButton makes the cast null, and the
                // resulting exception is swallowed below.
                switch ((sender as Prisalin.WellnessPortal.MyControls.Visual.ExtendedButton).ButtonImage)
                {
                    case "MySummary":
                        _MyMultimediaResources.IsVisible = false;
                        _MyInternetResources.IsVisible = false;
                        _MySummary.IsVisible = true;
                        SelectedIndex = 0;
                    break;

                    case "MyInternet":
                        _MyMultimediaResources.IsVisible = false;
                        _MyInternetResources.IsVisible = true;
                        _MySummary.IsVisible = false;
                        SelectedIndex = 1;
                    break;

                    case "MyMultimedia":
                        _MyMultimediaResources.IsVisible = true;
                        _MyInternetResources.IsVisible = false;
                        _MySummary.IsVisible = false;
                        SelectedIndex = 2;
                        break;
                }
            }
            catch (Exception)
            {
            }
        }

		public MyHealthEducation ()
		{
            InitializeComponent ();
            // Must run before the next line, which reads the collection this fills.
            LoadSummaryInfoData();
            // The summary tile gets its own new collection holding the shared items, not the
            // shared collection itself.
            _MySummary = new SummaryTile(new System.Collections.ObjectModel.ObservableCollection<PatientEducationalResource>(MyWellness.VMPatientEducationalResourceStatic.MySummary));
            _MyInternetResources = new HealthEducationTile(MyWellness.VMPatientEducationalResourceStatic.MyInternetResourcesList, "My Internet Resource");
            _MyMultimediaResources = new HealthEducationTile(MyWellness.VMPatientEducationalResourceStatic.MyMultimediaList, "My Multimedia Resource");
            CPHealthEducation.Children.Add(_MySummary);
            CPHealthEducation.Children.Add(_MyInternetResources);
            CPHealthEducation.Children.Add(_MyMultimediaResources);
            // Hiding these two makes the starting state match SelectedIndex 0.
            _MyInternetResources.IsVisible = false;
            _MyMultimediaResources.IsVisible = false;
            SelectedIndex = 0;
        }
    }
}
