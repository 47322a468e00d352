/*
 * Shows a searchable list of nearby clinics or pharmacies. The constructor stores the title
 * message and search type, and builds both nearby-search URLs from the current location.
 * OnAppearing then fetches points for the active type once and binds them to the PharmacyDetails
 * list. Typing in the search bar installs a name filter on the list's data source, which reads the
 * bar text kept in searchBar.
 */
using LUMISOFT.MyWellnessPortal;
using static LUMISOFT.MyWellnessPortal.MyWellness;
using Prisalin.WellnessPortal.MyModels;
using System;
using Xamarin.Forms;
using Syncfusion.ListView.XForms;
namespace Prisalin.WellnessPortal.MyControls.Visual
{
    public partial class LocationFinder : ContentPage
    {
        /// <summary>
        /// Stays null until the first text change, and until then the filter passes every item.
        /// </summary>
        SearchBar searchBar;
        public bool IsLoaded { get; set; }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                // IsLoaded is set only after a fetch succeeds, so an exception swallowed below
                // leaves it false and the next appearance retries the request.
                if (!IsLoaded)
                {
                    if (ActiveLocationSearchType == LocationSearchType.Clinics)
                        PharmacyDetails.ItemsSource = await VMPatientStatic.GetLocationPoint(Message, ClinicSearchURL);
                    else
                        PharmacyDetails.ItemsSource = await VMPatientStatic.GetLocationPoint(Message, PharmacySearchURL);


                    IsLoaded = true;
                }


            }
            catch (Exception)
            {
            }
        }

        public PharmacyLocation pharmacies
        {
            get;
            private set;
        }

        private bool FilterContacts(object obj)
        {
            // A missing bar or null text lets every item through.
            if (searchBar == null || searchBar.Text == null)
                return true;

            LocationPoint data = obj as LocationPoint;
            // Case-insensitive substring match on the name, e.g. "pha" matches "City Pharmacy".
            if (data.Name.ToLower().Contains(searchBar.Text.ToLower()) ||
                data.Name.ToLower().Contains(searchBar.Text.ToLower()))
            {
                return true;
            }
            else
                return false;
        }

        private void OnFilterTextChanged(object sender, TextChangedEventArgs e)
        {
            searchBar = sender as SearchBar;
            // Without a data source there is nothing to filter, so the bar is only remembered for
            // later.
            if (PharmacyDetails.DataSource != null)
            {
                this.PharmacyDetails.DataSource.Filter = FilterContacts;
                this.PharmacyDetails.DataSource.RefreshFilter();
            }
        }
        public string Message { get; set; }

        /// <summary>
        /// Pharmacy search URL
        /// </summary>
        public string PharmacySearchURL
        {
            get;
            set;
        }

        /// <summary>
        /// Clinic search URL
        /// </summary>
        public string ClinicSearchURL
        {
            get;
            set;
        }


        public LocationSearchType ActiveLocationSearchType
        {
            get;
            set;
        }

        public LocationFinder(string message,LocationSearchType locationSearchType)
        {
            InitializeComponent();
            // The message titles both the page and the TitleHeader element, and is also passed to
            // GetLocationPoint.
            this.Title = this.TitleHeader.Title = message;
            Message = message;
            ActiveLocationSearchType = locationSearchType;
            // Both URLs embed the location read here at construction, with a radius given in
            // metres.
            PharmacySearchURL = string.Format(MyWellness.GoogleMapsURI + "/maps/api/place/nearbysearch/json?location={0},{1}&radius=61500&type=pharmacy&keyword=pharmacy&key={2}", MyWellness.MyLocation.Latitude, MyWellness.MyLocation.Longitude, MyWellness.GoogleKey);

            ClinicSearchURL = string.Format(MyWellness.GoogleMapsURI + "/maps/api/place/nearbysearch/json?location={0},{1}&radius=61500&type=clinic&keyword=hospital&clinic&key={2}", MyWellness.MyLocation.Latitude, MyWellness.MyLocation.Longitude, MyWellness.GoogleKey);
        }
    }
}
