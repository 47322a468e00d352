/*
 * View model for the patient health screen. It loads the selected patient's health data from the
 * web API and turns taps and swipes on list items into edit or delete requests on the shared
 * observation view model. A SwipeEnded event stores its arguments in swipeArgs, so the delete and
 * edit handlers can close the open swipe afterwards. GroupDocuments summarises DocumentDetailList
 * by document name, so it has data only after LoadPatientHealth has filled that list. Picking a
 * document type copies its subgroup name into the multi-image picker's selected schema.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using MvvmHelpers;
using Syncfusion.ListView.XForms;
using System.Windows.Input;
using Prisalin.WellnessPortal.Converters;
using Prisalin.WellnessPortal.Enums;
using LUMISOFT.MyWellnessPortal.Model;
using System.IO;
using Xamarin.Essentials;
using Prisalin.WellnessPortal.MyModels.ProviderToken;
using Prisalin.WellnessPortal.MyModels;
using Prisalin.WellnessPortal.Extensions;
using FormsControls.Base;
using Rg.Plugins.Popup.Extensions;
using Plugin.Media.Abstractions;
using Newtonsoft.Json;
using FM.IceLink;
using System.Net.Http;
using System.Net.Http.Headers;
using Matcha.BackgroundService;
using Android.Content;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using LUMISOFT.MyWellnessPortal.My_Interfaces;
using Android.Hardware.Camera2;
using Com.OneSignal;
using Lottie.Forms;
using Prisalin.WellnessPortal.MyViewModels;

namespace LUMISOFT.MyWellnessPortal.ViewModels
{
    public class VMPatientHealth : BaseViewModel
    {
        public Command<object> TappedCommand { get { return tappedCommand; } set { tappedCommand = value; } }

        public Command<object> DeleteCommand { get { return deleteCommand; } set { deleteCommand = value; } }

        /// <summary>
        /// The setter is protected, so only this class or subclasses can swap the handler; the
        /// constructor binds it to OnSwipeEnded.
        /// </summary>
        public Command<object> SwipeEndedCommand { get { return swipeCommand; } protected set { swipeCommand = value; } }

        public Command<object> ResetSwipeCommand { get { return resetSwipeCommand; } protected set { resetSwipeCommand = value; } }

        /// <summary>
        /// Backed by the editCommand field, and runs the same EditClicked handler as TappedCommand.
        /// </summary>
        public Command<object> SwipeRightCommand { get { return editCommand; } set { editCommand = value; } }

        //delete   
        //===============================Swipe handler control ==============================
        public async void DeleteClicked(Object obj)
        {
            // Accepts either the list's ItemTapped event arguments or the bare item passed as the
            // command parameter.
            var args = obj as Syncfusion.ListView.XForms.ItemTappedEventArgs;
            if (args != null)
            {
                OnDelete(args.ItemData);
            }
            else
            {
                OnDelete(obj);
            }
            // Closes the swipe left open by the last SwipeEnded; unlike EditClicked, this does not
            // clear swipeArgs, so a later edit or delete resets the same list again.
            if (swipeArgs != null)
            {
                swipeArgs.ListView.ResetSwipe(false);
            }
        }

        //Edit
        public async void EditClicked(Object obj)
        {
            // Same unwrapping as DeleteClicked: this handles tap arguments, a right swipe, or the
            // item itself.
            var args = obj as Syncfusion.ListView.XForms.ItemTappedEventArgs;
            if (args != null)
            {
                OnEdit(args.ItemData);
            }
            else
            {
                OnEdit(obj);
            }
            if (swipeArgs != null)
            {
                swipeArgs.ListView.ResetSwipe(false);
                // Cleared so that a later tap, with no new swipe, does not reset the list again.
                swipeArgs = null;
            }
        }

        private void OnSwipeEnded(Object obj)
        {
            // The `as` cast stores null for any other argument type, so the following edit or
            // delete skips the swipe reset.
            swipeArgs = obj as SwipeEndedExtArgs;
        } 

        /// <summary>
        /// Marks a problem, allergy or medication for deletion in the shared observation view
        /// model. Other types and items whose ID is 0 are ignored. Any exception, such as the one
        /// from GetType on a null item, is swallowed.
        /// </summary>
        static void OnDelete(object item)
        {
            try
            {
                // An exact type comparison, so subclasses of these models match none of the
                // branches.
                if (item.GetType() == typeof(Problem))
                {
                    Problem problem = (Problem)(item);
                    if (problem.ProblemID != 0)
                    {
                        // Here the record is handed over before the mode becomes Delete, while
                        // OnEdit sets Edit mode first; whatever Edit reads from the mode depends
                        // on this order.
                        MyWellness.VMPatientObservationStatic.Edit(BindingModelType.Problem, problem);
                        MyWellness.VMPatientObservationStatic.ActiveTransactionMode = TransactionMode.Delete;
                    }
                }
                else if (item.GetType() == typeof(Allergy))
                {
                    Allergy allergy = (Allergy)(item);
                    if (allergy.AllergyID != 0)
                    {
                        MyWellness.VMPatientObservationStatic.Edit(BindingModelType.Allergy, allergy);
                        MyWellness.VMPatientObservationStatic.ActiveTransactionMode = TransactionMode.Delete;
                    }
                }
                else if (item.GetType() == typeof(Medication))
                {
                    Medication medication = (Medication)(item);
                    if (medication.MedicationID != 0)
                    {
                        MyWellness.VMPatientObservationStatic.Edit(BindingModelType.Medication, medication);
                        MyWellness.VMPatientObservationStatic.ActiveTransactionMode = TransactionMode.Delete;
                    }
                }
            }
            catch (Exception ex)
            {
               
            }
        }

        /// <summary>
        /// Opens a surgical, problem, family illness, allergy or medication record for editing. It
        /// sets Edit mode first, then passes the record along with its BindingModelType. Items
        /// whose ID is 0, other types and exceptions are all ignored.
        /// </summary>
        static void OnEdit(object item)
        {
            try
            {
                if (item.GetType() == typeof(PatientSurgical))
                {
                    PatientSurgical surgical = (PatientSurgical)(item);
                    if (surgical.SurgicalID != 0)
                    {
                        MyWellness.VMPatientObservationStatic.ActiveTransactionMode = TransactionMode.Edit;
                        MyWellness.VMPatientObservationStatic.Edit(BindingModelType.SurgicalHx, surgical);
                    }
                }
                else if (item.GetType() == typeof(Problem))
                {
                    Problem problem = (Problem)(item);
                    if (problem.ProblemID != 0)
                    {
                        MyWellness.VMPatientObservationStatic.ActiveTransactionMode = TransactionMode.Edit;
                        MyWellness.VMPatientObservationStatic.Edit(BindingModelType.Problem, problem);
                    }
                }
                else if (item.GetType() == typeof(PatientFamilyIllness))
                {
                    PatientFamilyIllness family = (PatientFamilyIllness)(item);
                    if (family.FamilyIllnessID != 0)
                    {
                        MyWellness.VMPatientObservationStatic.ActiveTransactionMode = TransactionMode.Edit;
                        MyWellness.VMPatientObservationStatic.Edit(BindingModelType.FamilyHx, family);
                    }
                }
                else if (item.GetType() == typeof(Allergy))
                {
                    Allergy allergy = (Allergy)(item);
                    if (allergy.AllergyID != 0)
                    {
                        MyWellness.VMPatientObservationStatic.ActiveTransactionMode = TransactionMode.Edit;
                        MyWellness.VMPatientObservationStatic.Edit(BindingModelType.Allergy, allergy);
                    }
                }
                else if (item.GetType() == typeof(Medication))
                {
                    Medication medication = (Medication)(item);
                    if (medication.MedicationID != 0)
                    {
                        MyWellness.VMPatientObservationStatic.ActiveTransactionMode = TransactionMode.Edit;
                        MyWellness.VMPatientObservationStatic.Edit(BindingModelType.Medication, medication);
                    }
                }
            }
            catch (Exception ex)
            {
                
            }
        }

        /// <summary>
        /// Starts as an empty object, so bindings have something to read before LoadPatientHealth
        /// finishes.
        /// </summary>
        private PatientHealth _PatientHealth = new PatientHealth();

        private Command<object> tappedCommand;
        private Command<object> editCommand;
        private Command<object> resetSwipeCommand;
        private Command<object> deleteCommand;
        private Command<object> swipeCommand;
        private ObservableCollection<DocumentsSchema> _DocumentDetailList = new ObservableCollection<DocumentsSchema>();
        private DropDownItem _SelectedDocumentType;
        private List<DropDownItem> _CompleteDocumentTypeList = new List<DropDownItem>();
        private List<DropDownItem> _DocumentTypeList = new List<DropDownItem>();
        private ObservableCollection<DocumentGroupDetail> _DocumentGroupDetailList = new ObservableCollection<DocumentGroupDetail>();
        public VMPatientHealth()
        {
            SwipeEndedCommand = new Command<object>(OnSwipeEnded);
            TappedCommand = new Command<object>(EditClicked);
            DeleteCommand = new Command<object>(DeleteClicked);
            SwipeRightCommand = new Command<object>(EditClicked);
            ResetSwipeCommand = new Command<object>(OnResetSwipeCommand);
            // The command is always enabled; with no document type selected it does nothing.
            this.SelectDocumentCommand = new Command(() =>
            {
                if (this.SelectedDocumentType != null)
                {
                    MyWellness.VMMultImagePickerStatic.SelectedDocumentsSchema.DocumentName = this.SelectedDocumentType.SubGroupName;


                }
            },
            () => true);
        }

        /// <summary>
        /// The setter raises PropertyChanged, so replacing the whole object refreshes every binding
        /// to it.
        /// </summary>
        public PatientHealth PatientHealth { get {
                return _PatientHealth;
            } set {
                _PatientHealth = value;
                OnPropertyChanged("PatientHealth");
            } }


        public async Task LoadPatientHealth()
        {
            // The patient ID comes from the shared patient view model's current selection and is
            // appended to the query string.
            string _apiLink = "/api/PatientHealth/GetGetPatientHealth?PatientDemographicsID=" + MyWellness.VMPatientStatic.SelectedPatient.PatientDemographicsID;

            // The relative path is resolved against the shared apiClient's base address.
            HttpResponseMessage response = await MyWellness.apiClient.GetAsync(_apiLink);
            Stream json = await response.Content.ReadAsStreamAsync();
            // A null result leaves DocumentDetailList and its other lists as they were.
            PatientHealth = Utilities.DeserializeJsonFromStream<PatientHealth>(json);
            if (PatientHealth != null)
            {
                // Builds a new collection from the documents, so the bound list is replaced and
                // raises its change notification.
                DocumentDetailList = new ObservableCollection<DocumentsSchema>(PatientHealth.DocumentsSchema);

                // Converts each medication's modified date to device local time; ToLocalTime
                // treats a DateTime of unspecified kind as UTC, and null dates are left alone.
                foreach (Medication medication in PatientHealth.Medication) { 
                    if(medication.LastModifiedDate.HasValue)
                        medication.LastModifiedDate = medication.LastModifiedDate.Value.ToLocalTime();
                }
            }
        }

        public ICommand SelectDocumentCommand{get;private set;}
        /// <summary>
        /// Replacing this list does not regroup it; GroupDocuments must be called again to update
        /// DocumentGroupDetailList.
        /// </summary>
        public ObservableCollection<DocumentsSchema> DocumentDetailList { get => _DocumentDetailList; 
            set { 
                _DocumentDetailList = value;
                OnPropertyChanged("DocumentDetailList");
            } }
        public DropDownItem SelectedDocumentType { get => _SelectedDocumentType;
            set
            { 
                _SelectedDocumentType = value;
                OnPropertyChanged("SelectedDocumentType");
            } }


    
        public List<DropDownItem> CompleteDocumentTypeList { get => _CompleteDocumentTypeList; 
            set { 
                _CompleteDocumentTypeList = value;
                OnPropertyChanged("CompleteDocumentTypeList");
                    } }
        public List<DropDownItem> DocumentTypeList { get => _DocumentTypeList; 
            set { 
                _DocumentTypeList = value;
                OnPropertyChanged("DocumentTypeList");
            } }

        /// <summary>
        /// Expects the SfListView itself as the command parameter, and closes any swipe that is
        /// open on it.
        /// </summary>
        private void OnResetSwipeCommand(object obj)
        {
            var sfListView = obj as SfListView;

            //For closing Swipe View
            sfListView.ResetSwipe(false);
        }

        /// <summary>
        /// Holds the arguments of the last swipe that ended; DeleteClicked and EditClicked read it,
        /// and only EditClicked clears it.
        /// </summary>
        public SwipeEndedExtArgs swipeArgs { get; private set; }
        public ObservableCollection<DocumentGroupDetail> DocumentGroupDetailList
        {
            get => _DocumentGroupDetailList;
            set
            {
                _DocumentGroupDetailList = value;
                OnPropertyChanged("DocumentGroupDetailList");
            }
        }

        /// <summary>
        /// Builds one summary per distinct DocumentName, holding the count plus the category and
        /// type IDs of the first document in the group. For example, three documents named "Lab"
        /// and one named "X-Ray" give two entries, with counts 3 and 1. The first document of each
        /// group needs a DocumentTypeId, because its Value is read directly.
        /// </summary>
        public async Task GroupDocuments()
        {
           
            // Documents with a null name are dropped before grouping, so they appear in no
            // summary.
            DocumentGroupDetailList = new ObservableCollection<DocumentGroupDetail>(DocumentDetailList.Where(en=>en.DocumentName!=null).GroupBy(l => l.DocumentName).Select(cl => new DocumentGroupDetail
            {
               
                DocumentCatID = cl.FirstOrDefault().DocumentCatId,
                DocumentCount = cl.Count(),
                DocumentName = cl.FirstOrDefault().DocumentName,
                DocumentTypeID = cl.FirstOrDefault().DocumentTypeId.Value
                
            }).Where(en=>en.DocumentName!=null).ToList());
        }

    }
}
