/*
 * Shows one patient's readings for a single biometric or screening type as a list grouped by
 * calendar day, newest first, with a Close toolbar button that pops the page. One constructor
 * takes the readings from the caller and picks a row template by type. The other always uses the
 * preventive-care template and filters the shared static PatientTestList by resource type. Both
 * constructors write the shared static ActiveBiometricInfoAttribute before reading its Title, so
 * the most recently built page decides that value for any other code that reads it.
 */
using AsyncAwaitBestPractices.MVVM;
using Prisalin.WellnessPortal.Enums;
using System.ComponentModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static LUMISOFT.MyWellnessPortal.MyWellness;
using LUMISOFT.MyWellnessPortal.Model;
using Rg.Plugins.Popup.Extensions;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Syncfusion.DataSource;
using Syncfusion.DataSource.Extensions;
using ListSortDirection = Syncfusion.DataSource.ListSortDirection;
using Prisalin.WellnessPortal.MyModels.DataEntry;
using Prisalin.WellnessPortal.MyModels;

namespace Prisalin.WellnessPortal.MyViews.My_Vitals.ReadingTemplate
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReadingDetails : ContentPage
    {
        public ReadingDetails(BindingModelType bindingModelType, System.Collections.ObjectModel.ObservableCollection<PatientObservation> patientObservations)
        {

            // InitializeComponent must run first, because ReadingListView is created from the XAML
            // and is not available before this call.
            InitializeComponent();
            // The key uses ReadingDate.Date, which drops the time of day. Readings taken at 09:00
            // and 18:30 on the same day therefore share one group header.
            ReadingListView.DataSource.GroupDescriptors.Add(new GroupDescriptor()
            {
                PropertyName = "ReadingDate",
                KeySelector = (obj) =>
                {                   
                    var item = (obj as PatientObservation);
                    return item.ReadingDate.Date;
                }
            });                     
            // Sorting on the full ReadingDate descending puts the newest day's group first and the
            // latest reading first within each day.
            ReadingListView.DataSource.SortDescriptors.Add(new Syncfusion.DataSource.SortDescriptor
            {
                PropertyName = "ReadingDate",
                Direction = ListSortDirection.Descending
            });
            // Close pops this page off the navigation stack and returns to the page that pushed
            // it.
            this.ToolbarItems.Add ( new ToolbarItem { Text = "Close",  Command = new Command(() =>
            {               
                this.Navigation.PopAsync();
            })  });
            // The caller's collection is bound directly, so readings later added to or removed
            // from that observable collection show up in the list.
            ReadingListView.ItemsSource = patientObservations;
            // The attribute is read from the enum member and stored statically before Title is
            // taken from it, so this ordering is required.
            VMPatientObservationStatic.ActiveBiometricInfoAttribute = bindingModelType.GetAttribute<BiometricInfoAttribute>();
            this.Title = VMPatientObservationStatic.ActiveBiometricInfoAttribute.Title;
            // The template depends only on the type. Any type not listed reaches default and keeps
            // whatever ItemTemplate the XAML set.
            switch (bindingModelType)
            {
                case BindingModelType.Mammography:
                case BindingModelType.Colonoscopy:
                case BindingModelType.PapSmear:
                case BindingModelType.Osteoporosis:
                case BindingModelType.ProstateScreening:
                    ReadingListView.ItemTemplate = new DataTemplate(typeof(PreventiveCareTemplate));
                    break;
                case BindingModelType.Activity:
                    ReadingListView.ItemTemplate = new DataTemplate(typeof(ActivityTemplate));
                    break;
                // Blood pressure is the only type routed to the two-value template.
                case BindingModelType.BloodPressure:
                    ReadingListView.ItemTemplate = new DataTemplate(typeof(DoubleValueTemplate));
                    break;
                case BindingModelType.BodyWeight:
                case BindingModelType.HeartRate:
                case BindingModelType.RespiratoryRate:
                case BindingModelType.Temperature:
                case BindingModelType.BloodGlucose:
                case BindingModelType.SugarControl:
                case BindingModelType.KidneyDisease:
                    ReadingListView.ItemTemplate = new DataTemplate(typeof(SingleValueTemplate));
                    break;           
                default:                    
                    break;
            }
        }

        /// <summary>
        /// Builds the list from the static PatientTestList instead of a caller-supplied collection.
        /// </summary>
        public ReadingDetails(BindingModelType bindingModelType)
        {
            InitializeComponent();
           
            ReadingListView.DataSource.GroupDescriptors.Add( new GroupDescriptor()
            {
                 PropertyName = "ReadingDate",
                 KeySelector = (obj) =>
                 {                    
                     var item = (obj as PatientObservation);
                     return item.ReadingDate.Date;
                 }
            });
                     
             ReadingListView.DataSource.SortDescriptors.Add( new Syncfusion.DataSource.SortDescriptor
             {
                 PropertyName = "ReadingDate",
                 Direction = ListSortDirection.Descending
             });
            this.ToolbarItems.Add ( new ToolbarItem { Text = "Close",  Command = new Command(() =>
            {               
                this.Navigation.PopAsync();
            })  });

            VMPatientObservationStatic.ActiveBiometricInfoAttribute = bindingModelType.GetAttribute<BiometricInfoAttribute>();
            this.Title = VMPatientObservationStatic.ActiveBiometricInfoAttribute.Title;
            // Every type gets the preventive-care template here, whatever the switch below
            // selects.
            ReadingListView.ItemTemplate = new DataTemplate(typeof(PreventiveCareTemplate));
            
            switch (bindingModelType)
            {
                case BindingModelType.Mammography:
                    // Where is deferred, so this filter runs when the list view enumerates it and
                    // sees PatientTestList as it is at that moment. Only entries with resource
                    // type 13 are shown.
                    ReadingListView.ItemsSource = VmObservationStatic.PatientTestList.Where(en => en.ResourceTypeID == 13);
                    break;
                case BindingModelType.Colonoscopy:
                    ReadingListView.ItemsSource = VmObservationStatic.PatientTestList.Where(en => en.ResourceTypeID == 14);
                    break;
                case BindingModelType.PapSmear:
                    ReadingListView.ItemsSource = VmObservationStatic.PatientTestList.Where(en => en.ResourceTypeID == 15);
                    break;
                case BindingModelType.ProstateScreening:
                    ReadingListView.ItemsSource = VmObservationStatic.PatientTestList.Where(en => en.ResourceTypeID == 17);
                    break;
                case BindingModelType.Osteoporosis:
                    ReadingListView.ItemsSource = VmObservationStatic.PatientTestList.Where(en => en.ResourceTypeID == 16);
                    break;
                default:
                    // For a type outside the five screenings, the list is left with no items.
                    ReadingListView.ItemsSource = null;
                    break;
            }
            
         
        }

    }
}
