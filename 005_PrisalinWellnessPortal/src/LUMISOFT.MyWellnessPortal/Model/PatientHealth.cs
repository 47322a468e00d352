using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace LUMISOFT.MyWellnessPortal.Model
{
    /// <summary>
    /// MODEL : PatientHealth — the collections of the patient's health record (the rest is in 001_AppModels'
    /// PatientHealth.cs, which is compiled into the app because these types are the app's).
    /// </summary>
    public partial class PatientHealth
    {
        /// <summary>
        /// Every collection starts empty, never null, so views can bind and add items before any
        /// data is loaded.
        /// </summary>
        public ObservableCollection<Problem> Problem { get; set; } = new ObservableCollection<Problem>();
        public ObservableCollection<Allergy> Allergy { get; set; } = new ObservableCollection<Allergy>();
        public ObservableCollection<Medication> Medication { get; set; } = new ObservableCollection<Medication>();
        public ObservableCollection<PatientFamilyIllness> PatientFamilyIllness { get; set; } = new ObservableCollection<PatientFamilyIllness>();
        public ObservableCollection<ImmunizationPatient> ImmunizationPatient { get; set; } = new ObservableCollection<ImmunizationPatient>();
        public ObservableCollection<PatientSurgical> PatientSurgical { get; set; } = new ObservableCollection<PatientSurgical>();
        public ObservableCollection<PatientInsurance> PatientInsurance { get; set; } = new ObservableCollection<PatientInsurance>();
        /// <summary>
        /// A plain List, so adding or removing documents sends no change notification to bound
        /// views.
        /// </summary>
        public List<DocumentsSchema> DocumentsSchema { get; set; } = new List<DocumentsSchema>();
    }
}
