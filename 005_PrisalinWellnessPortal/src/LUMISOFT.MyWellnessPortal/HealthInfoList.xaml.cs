/*
 * Shows one category of the patient's health record in a list, chosen by the constructor argument.
 * After the XAML is loaded, the view binds to the view model in MyWellness.VMPatientHealthStatic,
 * then points the list at the matching collection, sets a row template and adds a descending sort.
 * Family history is also grouped by relation and gets its own group header template.
 */
using Prisalin.WellnessPortal.Enums;
using Prisalin.WellnessPortal.MyViews.My_Health_Information.Templates;
using Prisalin.WellnessPortal.Templates.Miscellaneous;
using Syncfusion.DataSource;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LUMISOFT.MyWellnessPortal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HealthInfoList : ContentView
    {
        public HealthInfoList(BindingModelType bindingModelType)
        {
            // Must run first: it creates listView, which every case below uses.
            InitializeComponent();

            // Bindings declared in the XAML resolve against this view model.
            BindingContext = MyWellness.VMPatientHealthStatic;

            switch (bindingModelType)
            {
                case BindingModelType.Problem:
                    listView.ItemsSource = MyWellness.VMPatientHealthStatic.PatientHealth.Problem;
                    listView.ItemTemplate = new DataTemplate(typeof(ProblemTemplate));
                    // The sort is added only when the collection exists, so a null list is left
                    // unsorted; otherwise the newest onset date comes first.
                    if (MyWellness.VMPatientHealthStatic.PatientHealth.Problem != null)
                        listView.DataSource.SortDescriptors.Add(new SortDescriptor { PropertyName = "DateOfOnSet", Direction = ListSortDirection.Descending });
                    break;

                case BindingModelType.SurgicalHx:
                    listView.ItemsSource = MyWellness.VMPatientHealthStatic.PatientHealth.PatientSurgical;
                    listView.ItemTemplate = new DataTemplate(typeof(SurgicalTemplate));
                    if (MyWellness.VMPatientHealthStatic.PatientHealth.PatientSurgical != null)
                        listView.DataSource.SortDescriptors.Add(new SortDescriptor { PropertyName = "SurgicalID", Direction = ListSortDirection.Descending });
                    break;

                case BindingModelType.Allergy:
                    listView.ItemsSource = MyWellness.VMPatientHealthStatic.PatientHealth.Allergy;
                    listView.ItemTemplate = new DataTemplate(typeof(AllergyTemplate));
                    if (MyWellness.VMPatientHealthStatic.PatientHealth.Allergy != null)
                        listView.DataSource.SortDescriptors.Add(new SortDescriptor { PropertyName = "OnsetDate", Direction = ListSortDirection.Descending });
                    break;

                case BindingModelType.Medication:
                    listView.ItemsSource =
                    MyWellness.VMPatientHealthStatic.PatientHealth.Medication;
                    listView.ItemTemplate = new DataTemplate(typeof(MedicationTemplate));
                    // The most recently modified medication appears at the top.
                    if (MyWellness.VMPatientHealthStatic.PatientHealth.Medication != null)
                        listView.DataSource.SortDescriptors.Add(new SortDescriptor { PropertyName = "LastModifiedDate", Direction = ListSortDirection.Descending });
                    break;

                case BindingModelType.FamilyHx:
                    listView.ItemsSource =
                    MyWellness.VMPatientHealthStatic.PatientHealth.PatientFamilyIllness;
                    listView.ItemTemplate = new DataTemplate(typeof(FamilyHxTemplate));
                    // The sort applies to the rows, so the most recent CreationDate comes first
                    // within each group.
                    listView.DataSource.SortDescriptors.Add(new SortDescriptor
                    {
                        PropertyName = "CreationDate",
                        Direction = ListSortDirection.Descending
                    });

                    listView.GroupHeaderTemplate = new DataTemplate(typeof(MyFamilyHxGroupTemplate));
                    // The key selector reads Relation from each item, so all items with the same
                    // Relation value share one group header.
                    listView.DataSource.GroupDescriptors.Add(new GroupDescriptor()
                    {
                        PropertyName = "Relation",
                        KeySelector = (object obj) =>
                        {
                            var item = (obj as PatientFamilyIllness);
                            return item.Relation;
                        }
                    });
                    break;
                // Any other value leaves ItemsSource and ItemTemplate as InitializeComponent set
                // them.
                default:
                    break;
            }
        }
    }
}
