/*
 * Records a microalbumin urine observation, filling in a new AppID, the current date and time, a
 * resource type and the "Mobile" source when constructed. The patient ID comes from the selected
 * patient when one exists. Otherwise the null-conditional chain falls through and the property
 * keeps the value it already had.
 */
using LUMISOFT.MyWellnessPortal.Model;
using static LUMISOFT.MyWellnessPortal.MyWellness;
using System;
using System.ComponentModel.DataAnnotations;

namespace LUMISOFT.MyWellnessPortal
{
    public class KidneyDisease : PatientObservation
    {
        public KidneyDisease() {
            AppID = Guid.NewGuid();
            PatientDemographicsID = VMPatientStatic?.SelectedPatient?.PatientDemographicsID ?? PatientDemographicsID;
            ReadingDate = DateTime.Now;
            ReadingTime = DateTime.Now;
            ResourceTypeID = 20; //microalbumin urine mg/24Hr
            EntrySource = "Mobile";
        }
        /// <summary>
        /// Required plus Range(1, 1000) means null, 0 or 1000.5 fail validation, while 1 and 1000
        /// pass.
        /// </summary>
        [Required(ErrorMessage = "Microalbumin Urine is required")]
        [Range(1, 1000)]
        public decimal? MicroalbuminUrine
        {
            get { return _MicroalbuminUrine; }
            set { _MicroalbuminUrine = value; OnPropertyChanged("MicroalbuminUrine"); }
        }
        private decimal? _MicroalbuminUrine;
        public decimal? UrineCreatinine
        {
            get { return _UrineCreatinine; }
            set { _UrineCreatinine = value; OnPropertyChanged("UrineCreatinine"); }
        }
        private decimal? _UrineCreatinine;
        /// <summary>
        /// Stored as given; nothing here derives it from MicroalbuminUrine and UrineCreatinine.
        /// </summary>
        public decimal? MicroalbCreatRatio
        {
            get { return _MicroalbCreatRatio; }
            set { _MicroalbCreatRatio = value; OnPropertyChanged("MicroalbCreatRatio"); }
        }
        private decimal? _MicroalbCreatRatio;
    }
}
