/*
 * Models a place search reply. PharmacyLocation holds the status and a list of LocationPoint
 * results, and each LocationPoint mixes fields read from JSON with properties that raise change
 * events for data binding.
 */
using MvvmHelpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.MyModels
{
    /// <summary>
    /// This Entity Model is part of the application Portal.
    /// </summary>
    #region PharmacyLocation
    public class PharmacyLocation
    {
        /// <summary>
        /// Property names are spelled like the lowercase JSON keys, so Json.NET binds them by name
        /// without attributes.
        /// </summary>
        public List<object> html_attributions { get; set; }
        public string next_page_token { get; set; }
        public List<LocationPoint> results { get; set; }
        public string status { get; set; }
        
    }

    /// <summary>
    /// Derives from BaseViewModel. Only Vicinity, IsVisible, PhoneNumber, WebsiteComplete and
    /// Website raise PropertyChanged, each passing its own nameof, so the other fields do not
    /// update a bound view after it first reads them.
    /// </summary>
    public class LocationPoint:BaseViewModel
    {
        private string _Vicinity;
        private bool _IsVisible;
        private string _PhoneNumber;
        private Uri _WebsiteComplete;
        private string _Website;

        /// <summary>
        /// OpenStatus and IsOpen carry no JSON mapping attribute, and IsOpen is typed as a
        /// Xamarin.Forms Color.
        /// </summary>
        public string OpenStatus { get; set; }
        public Color IsOpen { get; set; }
        public OpeningHours opening_hours { get; set; }
        public Geometry geometry { get; set; }
        public string icon { get; set; }
        public string id { get; set; }
        /// <summary>
        /// JsonProperty maps the keys "name" and "rating" onto these PascalCase properties. Rating
        /// is a non-nullable double, so a reply without it leaves 0.
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }
        public string place_id { get; set; }
        [JsonProperty("rating")]
        public double Rating { get; set; }
        public string reference { get; set; }
        public string scope { get; set; }
        public List<string> types { get; set; }
        public int user_ratings_total { get; set; }
        public string Vicinity
        {
            get
            {
                return _Vicinity;
            }
            set
            {
                _Vicinity = value;
                OnPropertyChanged(nameof(Vicinity));
            }
        }
        public bool IsVisible
        {
            get
            {
                return _IsVisible;
            }
            set
            {
                _IsVisible = value;
                OnPropertyChanged(nameof(IsVisible));
            }
        }
        public string PhoneNumber
        {
            get
            {
                return _PhoneNumber;
            }
            set
            {
                _PhoneNumber = value;
                OnPropertyChanged(nameof(PhoneNumber));
            }
        }
        /// <summary>
        /// WebsiteComplete is a Uri kept separately from the Website string, and neither setter
        /// fills the other.
        /// </summary>
        public Uri WebsiteComplete
        {
            get
            {
                return _WebsiteComplete;
            }
            set
            {
                _WebsiteComplete = value;
                OnPropertyChanged(nameof(WebsiteComplete));
            }
        }
        public string Website
        {
            get
            {
                return _Website;
            }
            set
            {
                _Website = value;
                OnPropertyChanged(nameof(Website));
            }
        }
    }
    #endregion
}
