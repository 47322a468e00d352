/*
 * A past surgery of the selected patient, where description, surgeon and facility name raise
 * change notifications and the contact fields and comments do not.
 */
using System;
using Xamarin.Forms;

namespace LUMISOFT.MyWellnessPortal.Model
{
    public class PatientSurgical : BindableObject
    {
        /// <summary>
        /// Reads VMPatientStatic.SelectedPatient, so a patient must be selected before
        /// construction, and AppID is a fresh Guid for each instance.
        /// </summary>
        public PatientSurgical()
        {
            AppID = Guid.NewGuid();
            PatientDemographicsID = LUMISOFT.MyWellnessPortal.MyWellness.VMPatientStatic.SelectedPatient.PatientDemographicsID;
        }

        public int SurgicalID { get; set; }
        public Guid? AppID { get; set; }
        public long? PatientDemographicsID { get; set; }
        public string Description { get { return _Description; } set { _Description = value; OnPropertyChanged("Description"); } }
        string _Description;
        public string Surgeon { get { return _Surgeon; } set { _Surgeon = value; OnPropertyChanged("Surgeon"); } }
        string _Surgeon;
        public string NameOfFacility { get { return _NameOfFacility; } set { _NameOfFacility = value; OnPropertyChanged("NameOfFacility"); } }
        string _NameOfFacility;
        public string Address { get; set; }
        public string PhoneNo { get; set; }
        public string FaxNo { get; set; }
        public string Comments { get; set; }
    }
}
