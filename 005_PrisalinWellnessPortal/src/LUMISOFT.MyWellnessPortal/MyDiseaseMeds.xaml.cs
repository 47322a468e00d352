/*
 * Shows the patient's medications from the shared static health view model in a Syncfusion list
 * view, drawing each item with the medication template. The constructor stores the header and
 * filter key, binds the list, sorts it newest first by last-modified date, and then sets one of
 * two predicates that keeps only diabetic or only hypertension medicines.
 */
using Prisalin.WellnessPortal.MyViews.My_Health_Information.Templates;
using LUMISOFT.MyWellnessPortal.Model;
using Syncfusion.DataSource;
using Syncfusion.ListView.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LUMISOFT.MyWellnessPortal
{
    public partial class MyDiseaseMeds : Prisalin.WellnessPortal.MyControls.TileContentView
    {
        public string FilterBy { get; set; }
       
        private bool FilterDiabeticMeds(object obj)
        {
            var medication = obj as Model.Medication;
            if (medication.IsDiabeticMedicine == true)
                return true;

            return false;
        }
        private bool FilterHypertensionMeds(object obj)
        {
            var medication = obj as Model.Medication;
            if (medication.IsHypertensionMedicine == true)
                return true;

            return false;
        }

        public string Header { get; set; }
        public MyDiseaseMeds(string header,string filterBy)
        {
             InitializeComponent();
            Header = header;
            FilterBy = filterBy;
            MyDiseaseListView.ItemsSource = MyWellness.VMPatientHealthStatic.PatientHealth.Medication;
            MyDiseaseListView.ItemTemplate = new DataTemplate(typeof(MedicationTemplate));
            // The sort descriptor is added only when the medication collection exists.
            if (MyWellness.VMPatientHealthStatic.PatientHealth.Medication != null)
            MyDiseaseListView.DataSource.SortDescriptors.Add(new SortDescriptor { PropertyName = "LastModifiedDate", Direction = ListSortDirection.Descending });

            // Only the exact string "IsDiabeticMedicine" selects the diabetic predicate; any other
            // value, including null, falls through to the hypertension filter.
            if (filterBy == "IsDiabeticMedicine")
            {
                MyDiseaseListView.DataSource.Filter = FilterDiabeticMeds;

            }
            else
                {
                MyDiseaseListView.DataSource.Filter = FilterHypertensionMeds;
            }
        }
    }
}
