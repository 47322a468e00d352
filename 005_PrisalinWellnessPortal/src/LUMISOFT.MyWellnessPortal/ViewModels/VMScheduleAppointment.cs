/*
 * Loads the scheduled appointments of the patient selected in the shared patient view model into a
 * bound collection, toggling a busy flag around the request. VMMyDevices only holds the device
 * being subscribed.
 */
using MvvmHelpers;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace LUMISOFT.MyWellnessPortal.ViewModels
{
    /// <summary>
    /// The patient's scheduled appointments.
    /// </summary>
    public class VMScheduleAppointment : BaseViewModel
    {
        public ObservableCollection<View_PatientScheduledAppointment> ScheduleAppointmentList { get; } = new ObservableCollection<View_PatientScheduledAppointment>();

        bool _IsActive;
        public bool IsActive { get => _IsActive; set { _IsActive = value; OnPropertyChanged(nameof(IsActive)); } }

        public async Task OnLoadScheduleAppointments()
        {
            IsActive = true;
            // MyWellness.VMPatientStatic.SelectedPatient must be set before this call.
            var response = await MyWellness.apiClient.GetAsync("/api/View_PatientScheduledAppointment?PatientDemographicsID=" + MyWellness.VMPatientStatic.SelectedPatient.PatientDemographicsID);
            if (response != null && response.IsSuccessStatusCode)
            {
                var appointments = JsonConvert.DeserializeObject<List<View_PatientScheduledAppointment>>(await response.Content.ReadAsStringAsync());
                // The list is replaced only on a successful response; a failure keeps the earlier
                // appointments.
                ScheduleAppointmentList.Clear();
                foreach (var appointment in appointments)
                    ScheduleAppointmentList.Add(appointment);
            }
            IsActive = false;
        }
    }

    /// <summary>
    /// The patient's health devices: the one being subscribed.
    /// </summary>
    public class VMMyDevices : BaseViewModel
    {
        /// <summary>
        /// Plain property with no change notification.
        /// </summary>
        public MyWellness.PatientDevice SelectedDevice { get; set; }
    }
}
