/*
 * A hemoglobin observation whose constructor stamps local reading times, a new AppID, a mobile
 * entry source and the selected patient's id; NextDue raises change notification when set.
 */
using LUMISOFT.MyWellnessPortal;
using System;
using LUMISOFT.MyWellnessPortal.Model;
using System.ComponentModel.DataAnnotations;

namespace Prisalin.WellnessPortal.MyModels
{
    public class PatientHemoglobin : PatientObservation
    {
        public PatientHemoglobin(bool IsNew)
        {
            ReadingTime = DateTime.Now;
            ResourceTypeID = 21;
            AppID = Guid.NewGuid();
            // If the static view model or its selected patient is null, the id keeps the value it
            // already had.
            PatientDemographicsID = MyWellness.VMPatientStatic?.SelectedPatient?.PatientDemographicsID ?? PatientDemographicsID;
            ReadingDate = DateTime.Now;
            EntrySource = "Mobile";
        }

        private DateTime? _NextDue;

        [DataType(DataType.Date)]
        [Display(AutoGenerateField = false)]
        public DateTime? NextDue { get => _NextDue; set { _NextDue = value; OnPropertyChanged("NextDue"); } }
    }

}
