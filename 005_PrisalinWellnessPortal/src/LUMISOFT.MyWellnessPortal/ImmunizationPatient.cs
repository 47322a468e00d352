/*
 * Holds one immunization record for the selected patient as a bindable object. The constructor
 * stamps each new instance with a fresh AppID, the "Mobile" entry source and the patient ID read
 * from the shared VMPatientStatic. Only VaccineName, DateOfOnSet and NextDue raise change
 * notifications and carry display names. Every other property is a plain auto-property marked with
 * AutoGenerateField set to false, so bound views see changes only to those three.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Syncfusion.ListView.XForms;
using Xamarin.Forms;
using LUMISOFT.MyWellnessPortal.Model;
using static LUMISOFT.MyWellnessPortal.MyWellness;

namespace LUMISOFT.MyWellnessPortal
{
    public class ImmunizationPatient : BindableObject
    {
        /// <summary>
        /// A selected patient must exist before construction, because SelectedPatient is
        /// dereferenced without a null check and an absent one throws.
        /// </summary>
        public ImmunizationPatient()
        {
            EntrySource = "Mobile";
            // Each call yields a new Guid, so two instances built from the same data still carry
            // different AppIDs.
            AppID = Guid.NewGuid();
            PatientDemographicsID = VMPatientStatic.SelectedPatient.PatientDemographicsID;
        }
        [Display(Name = "Vaccine Name")]
        public string VaccineName 
        {
            // The setter stores the value before raising the notification, so a handler reading
            // VaccineName sees the new value; DateOfOnSet and NextDue follow the same order.
            set {
                _VaccineName = value;
                OnPropertyChanged("VaccineName");
            } get { return _VaccineName; } 
        }
        [Display(Name = "Adminstration")]
        public DateTime? DateOfOnSet 
        {
            set {
                _DateOfOnSet = value;
                OnPropertyChanged("DateOfOnSet");
            }
            get { return _DateOfOnSet; } 
        }
        [Display(AutoGenerateField =false)]
        public long PatientImmunizationID { get; set; }
        [Display(AutoGenerateField = false)]
        public long? PatientDemographicsID { get; set; }
        /// <summary>
        /// Null is accepted and is passed on to listeners like any date.
        /// </summary>
        [Display(Name = "Next Due")]
        public DateTime? NextDue { 
            set
            {
                _NextDue = value;
                OnPropertyChanged("NextDue");
            }
            get { return _NextDue; }
        }
        [Display(AutoGenerateField = false)]
        public int? AdministeredAmount { get; set; }
        [Display(AutoGenerateField = false)]
        public int? AdministeredUnits { get; set; }
        [Display(AutoGenerateField = false)]
        public long? LotNumber { get; set; }
        [Display(AutoGenerateField = false)]
        public string Comments { get; set; }
        [Display(AutoGenerateField = false)]
        public decimal? Dose { get; set; }
        [Display(AutoGenerateField = false)]
        public string SiteOfAdministration { get; set; }
        [Display(AutoGenerateField = false)]
        public string Route { get; set; }
        [Display(AutoGenerateField = false)]
        public string RegistryNotifications { get; set; }
        [Display(AutoGenerateField = false)]
        public string ReasonRefused { get; set; }
        [Display(AutoGenerateField = false)]
        public DateTime? ExpirationdDated { get; set; }
        [Display(AutoGenerateField = false)]
        public string VaccinationStatus { get; set; }
        [Display(AutoGenerateField = false)]
        public string EntrySource { get; set; }
        [Display(AutoGenerateField = false)]
        public Guid? AppID { get; set; }
        private string _VaccineName;
        private DateTime? _DateOfOnSet;
        private DateTime? _NextDue;
        [Display(AutoGenerateField = false)]
        public string DoseType { get; set; }
    }
}
