/*
 * Bindable model for a patient problem record: the constructor seeds mobile-entry defaults, a
 * fresh AppID and the currently selected patient's ID. The onset date and description raise change
 * notifications so bound form fields stay in step.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Xamarin.Forms;

namespace LUMISOFT.MyWellnessPortal.Model
{
    public class Problem : BindableObject
    {
        public Problem()
        {
            EntrySource = "Mobile";
            AppID = Guid.NewGuid();
            ProblemStatus = "Active";
            Code = "0";
            // This reads the static selected patient, so one must be chosen before a Problem is
            // created, or this line throws.
            PatientDemographicsID = LUMISOFT.MyWellnessPortal.MyWellness.VMPatientStatic.SelectedPatient.PatientDemographicsID;
        }

        public long ProblemID { get; set; }

        private DateTime? _DateOfOnSet;

        [Required]
        public DateTime? DateOfOnSet
        {
            get { return _DateOfOnSet; }
            set
            {
                _DateOfOnSet = value;
                OnPropertyChanged("DateOfOnSet");
            }
        }
        public Guid? AppID { get; set; }
        public long? PatientDemographicsID { get; set; }
        public string EntrySource { get; set; }
        public string Code { get; set; }
        public string ProblemStatus { get; set; }
        private string _Description;
        [DataType(DataType.MultilineText)]
        [MaxLength(250)]
        [Required(ErrorMessage = " ")]
        public string Description
        {
            get { return _Description; }
            set
            {
                _Description = value;
                OnPropertyChanged("Description");
            }
        }
    }
}
