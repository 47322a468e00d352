/*
 * Runs a four-step wizard page for uploading a patient's medical documents: choose a document
 * type, pick images, review, then upload and show a finish step. One button handler moves
 * `CurrentStep` forward, toggles which of the four step views is visible and updates the statuses
 * shown by the `UploadSteps` progress bar. All working data is shared through static view models
 * on `MyWellness`: the picker's `Media` collection and document schema, the selected document type
 * and the selected patient. A separate routine can merge the picked images into one PDF, one page
 * per image, and save it through a platform service.
 */
using Prisalin.WellnessPortal.MyControls.Visual;
using Prisalin.WellnessPortal.MyInterfaces;
using Prisalin.WellnessPortal.MyViewModels;
using Prisalin.WellnessPortal.MyViews.My_Reports.Uploader;
using Plugin.Hud;
using Plugin.Media;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Grid;
using Syncfusion.XForms.ProgressBar;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Prisalin.WellnessPortal.MyModels;

namespace LUMISOFT.MyWellnessPortal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DocumentUploader : ContentPage
    {
        /// <summary>
        /// Holds the PDF bytes written by OnCreatePDF; a new stream is created on every call and
        /// passed to the platform SavePDF service.
        /// </summary>
        MemoryStream stream;
        /// <summary>
        /// Bound to the UploadSteps bar in the group-name constructor, which is the only place it
        /// is created; each property tracks one stage of the wizard.
        /// </summary>
        public DocumentUploadStatus documentUploadStatus { get; set; }

        /// <summary>
        /// Selects which viewer the document tap opens: the image viewer when true, the full
        /// document view otherwise.
        /// </summary>
        public bool IsImage { get; set; } = false;
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Runs on every appearance so the media plugin is initialised before any picking
            // happens in the step views.
            await CrossMedia.Current.Initialize();
        }

        /// <summary>
        /// Both branches open the same FilePath, so switching IsImage changes only the kind of
        /// viewer pushed onto this page's navigation stack.
        /// </summary>
        private async void OnTapGestureRecognizerDocument(object sender, EventArgs args)
        {
            if (IsImage)
            {
                DocumnetViewer imageView = new DocumnetViewer(FilePath);
                await Navigation.PushAsync(imageView, true);
            }
            else
            {
                await Navigation.PushAsync(new DocumentFullView(FilePath), true);
            }
        }
        public int DocTypeID { get; set; }
        public string SelectedType { get; set; }
        private string FilePath = string.Empty;
        /// <summary>
        /// Only step1 starts visible; the button handler hides and shows these views to match
        /// CurrentStep.
        /// </summary>
        Step1 step1 = new Step1();
        Step2 step2 = new Step2() { IsVisible = false };
        Step3 step3 = new Step3() { IsVisible = false };
        Step4 step4 = new Step4() { IsVisible = false };

        /// <summary>
        /// Runs from 1 to 4 and always matches the step view that is visible.
        /// </summary>
        public int CurrentStep { get; set; } = 1;

        public DocumentUploader()
        {
            InitializeComponent();
            // Binds to the shared picker view model as it stands, without resetting Media or the
            // schema as the other constructor does.
            BindingContext = MyWellness.VMMultImagePickerStatic;
        }
        /// <summary>
        /// Creates PDF
        /// </summary>
        /// <returns></returns>
        private async Task OnCreatePDF()
        {
            PdfDocument document = new PdfDocument();
            // Sets a margin of 3 on every side of every page.
            document.PageSettings.Margins.All = 3;

            // Each image becomes its own page: the page size is set from the image before
            // Pages.Add, so an image whose physical size is 600 by 800 gets a 600 by 800 page,
            // drawn at the top-left corner.
            foreach (GalleryFile item in MyWellness.VMMultImagePickerStatic.Media)
            {
                PdfGridLayoutFormat format = new PdfGridLayoutFormat();
                PdfBitmap image = null;
                format.Layout = PdfLayoutType.Paginate;

                try
                {
                    Stream imageStream = new MemoryStream(item.ImageBytes);
                    image = new PdfBitmap(imageStream);
                }
                catch (Exception)
                {
                    // Rethrows with the original stack, so a single unreadable image ends the
                    // whole PDF build and nothing is saved.
                    throw;
                }
                //Setting the size of the page as per the uploading bitmap
                document.PageSettings.Width = image.PhysicalDimension.Width;
                document.PageSettings.Height = image.PhysicalDimension.Height;

                //Add a page to the document
                PdfPage page = document.Pages.Add();

                //Create PDF graphics for the page
                PdfGraphics graphics = page.Graphics;

                //Draw the image to the PDF page
                graphics.DrawImage(image, 0, 0);
            }
            //Save and close the PDF document
            stream = new MemoryStream();
            // Save must come before Close(true), because closing releases the document's
            // resources.
            document.Save(stream);
            document.Close(true);
            // The file is named after the schema's DocumentId. The path returned by SavePDF is
            // read back into FileBytes and stored as the schema Path, so later code can use either
            // the bytes or the path.
            MyWellness.VMMultImagePickerStatic.SelectedDocumentsSchema.DocumentExtention = ".pdf";
            string filepath = await DependencyService.Get<ISaveAndLoad>().SavePDF($"{MyWellness.VMMultImagePickerStatic.SelectedDocumentsSchema.DocumentId}.pdf", "application/pdf", stream);
            MyWellness.VMMultImagePickerStatic.FileBytes = await DependencyService.Get<ISaveAndLoad>().GetBinary(filepath);
            MyWellness.VMMultImagePickerStatic.SelectedDocumentsSchema.Path = filepath;
        }

        public string GroupName { get; set; }

        /// <summary>
        /// Resets all shared picker and type state before seeding it: a new empty Media list, an
        /// empty type list with no selection, a fresh schema stamped with the current time and an
        /// empty header.
        /// </summary>
        public DocumentUploader(int? DocumentCatID, string groupName)
        {
            InitializeComponent();
            GroupName = groupName;
            MyWellness.VMMultImagePickerStatic.Media = new ObservableCollection<GalleryFile>();
            BindingContext = MyWellness.VMMultImagePickerStatic;
            MyWellness.VMPatientHealthStatic.DocumentTypeList.Clear();
            MyWellness.VMPatientHealthStatic.SelectedDocumentType = null;
            MyWellness.VMMultImagePickerStatic.SelectedDocumentsSchema = new DocumentsSchema() { CreationDateTime = DateTime.Now };
            MyWellness.VMMultImagePickerStatic.HeaderInfo = string.Empty;
            // The group name chooses which document types are offered. A name not listed here
            // leaves the list empty, so no type can be selected and the button handler does
            // nothing.
            switch (GroupName)
            {
                case "Immunization":
                    // Unlike the other groups, this entry sets no GroupID, so uploads from it
                    // carry that property's default value.
                    MyWellness.VMPatientHealthStatic.DocumentTypeList.Add(new DropDownItem { DocumentCatID = 11, DocumentTypeID = 33, SubGroupName = "Immununization" });
                    break;
                case "CT/MRI":
                    MyWellness.VMPatientHealthStatic.DocumentTypeList.Add(new DropDownItem { GroupID = 7, DocumentCatID = 6, DocumentTypeID = 2, SubGroupName = "CT Scan" });
                    MyWellness.VMPatientHealthStatic.DocumentTypeList.Add(new DropDownItem { GroupID = 7, DocumentCatID = 6, DocumentTypeID = 3, SubGroupName = "MRI" });
                    break;
                case "Cardiology":
                    MyWellness.VMPatientHealthStatic.DocumentTypeList.Add(new DropDownItem { GroupID = 9, DocumentCatID = 1, DocumentTypeID = 8, SubGroupName = "ECG" });
                    MyWellness.VMPatientHealthStatic.DocumentTypeList.Add(new DropDownItem { GroupID = 9, DocumentCatID = 1, DocumentTypeID = 9, SubGroupName = "Stress Test" });
                    MyWellness.VMPatientHealthStatic.DocumentTypeList.Add(new DropDownItem { GroupID = 9, DocumentCatID = 1, DocumentTypeID = 11, SubGroupName = "Echocardiogram" });
                    MyWellness.VMPatientHealthStatic.DocumentTypeList.Add(new DropDownItem { GroupID = 9, DocumentCatID = 1, DocumentTypeID = 12, SubGroupName = "Invasive Cardiology" });
                    MyWellness.VMPatientHealthStatic.DocumentTypeList.Add(new DropDownItem { GroupID = 9, DocumentCatID = 1, DocumentTypeID = 13, SubGroupName = "Nuclear Cardiology" });
                    MyWellness.VMPatientHealthStatic.DocumentTypeList.Add(new DropDownItem { GroupID = 9, DocumentCatID = 1, DocumentTypeID = 44, SubGroupName = "Stethoscope" });
                    MyWellness.VMPatientHealthStatic.DocumentTypeList.Add(new DropDownItem { GroupID = 9, DocumentCatID = 1, DocumentTypeID = 55, SubGroupName = "Dicom Images" });
                    break;
                case "General Radiology":
                    MyWellness.VMPatientHealthStatic.DocumentTypeList.Add(new DropDownItem { GroupID = 5, DocumentCatID = 6, DocumentTypeID = 1, SubGroupName = "XRay" });
                    MyWellness.VMPatientHealthStatic.DocumentTypeList.Add(new DropDownItem { GroupID = 5, DocumentCatID = 6, DocumentTypeID = 4, SubGroupName = "Nuclear Radiology" });
                    break;
                case "Ultrasound":
                    MyWellness.VMPatientHealthStatic.DocumentTypeList.Add(new DropDownItem { GroupID = 8, DocumentCatID = 6, DocumentTypeID = 5, SubGroupName = "Ultra Sound" });
                    break;
                case "Chemistry":
                    MyWellness.VMPatientHealthStatic.DocumentTypeList.Add(new DropDownItem { GroupID = 1, DocumentCatID = 7, DocumentTypeID = 35, SubGroupName = "Chemistry" });
                    break;
                case "Hematology":
                    MyWellness.VMPatientHealthStatic.DocumentTypeList.Add(new DropDownItem { GroupID = 2, DocumentCatID = 7, DocumentTypeID = 45, SubGroupName = "Hematology" });
                    break;
                case "Microbiology":
                    MyWellness.VMPatientHealthStatic.DocumentTypeList.Add(new DropDownItem { GroupID = 3, DocumentCatID = 7, DocumentTypeID = 46, SubGroupName = "Microbiology" });
                    break;
                case "Misc":
                    MyWellness.VMPatientHealthStatic.DocumentTypeList.Add(new DropDownItem { GroupID = 4, DocumentCatID = 7, DocumentTypeID = 50, SubGroupName = "Misc" });
                    break;
                default:
                    break;
            }
            // The wizard opens with the first stage in progress and the other two not started.
            documentUploadStatus = new DocumentUploadStatus
            {
                DocumentType = StepStatus.InProgress,
                UploadDate = StepStatus.NotStarted,
                Report = StepStatus.NotStarted
            };
            // Colours come from application resources; if the PrimaryAppLight or PrimaryAppColor
            // key is missing, the indexer throws while the page is being built.
            UploadSteps.InProgressStepStyle = new StepStyle<InProgressStepState>
            {
                MarkerFillColor = (Color)Application.Current.Resources["PrimaryAppLight"],
                ProgressLineColor = (Color)Application.Current.Resources["PrimaryAppLight"],
            };

            UploadSteps.CompletedStepStyle = new StepStyle<CompletedStepState>
            {
                TrackColor = (Color)Application.Current.Resources["PrimaryAppColor"],
                MarkerStrokeColor = (Color)Application.Current.Resources["PrimaryAppLight"],
                MarkerFillColor = (Color)Application.Current.Resources["PrimaryAppColor"],
                ProgressLineColor = (Color)Application.Current.Resources["PrimaryAppColor"]

            };

            UploadSteps.NotStartedStepStyle = new StepStyle<NotStartedStepState>
            {
                MarkerFillColor = Color.Gray,
                ProgressLineColor = Color.Gray
            };

            // The progress bar reads its three stage statuses from this object, which the button
            // handler changes at each step.
            UploadSteps.BindingContext = documentUploadStatus;

            // The order of adding sets the order of the four steps inside ReportWizard.
            ReportWizard.Children.Add(step1);
            ReportWizard.Children.Add(step2);
            ReportWizard.Children.Add(step3);
            ReportWizard.Children.Add(step4);
        }

        /// <summary>
        /// Drives the wizard forward. Nothing happens until a document type is selected, and each
        /// tap acts only on the current step.
        /// </summary>
        private async void ChooseFileBtn_Clicked(object sender, EventArgs e)
        {
            if (MyWellness.VMPatientHealthStatic.SelectedDocumentType != null)
            {
                if (CurrentStep == 1)
                {
                    documentUploadStatus.DocumentType = StepStatus.Completed;
                    documentUploadStatus.UploadDate = StepStatus.InProgress;
                    documentUploadStatus.Report = StepStatus.NotStarted;
                    step1.IsVisible = false;
                    step2.IsVisible = true;
                    CurrentStep = 2;
                }
                else if (CurrentStep == 2 & MyWellness.VMMultImagePickerStatic.Media.Count > 0)
                {
                    documentUploadStatus.DocumentType = StepStatus.Completed;
                    documentUploadStatus.UploadDate = StepStatus.Completed;
                    documentUploadStatus.Report = StepStatus.NotStarted;
                    step1.IsVisible = false;
                    step2.IsVisible = false;
                    step3.IsVisible = true;
                    NavigationButton.Text = "Upload";
                    CurrentStep = 3;
                }
                else if (CurrentStep == 3)
                {
                    // The HUD blocks the screen while files upload one after another; every exit
                    // from this branch dismisses it.
                    CrossHud.Current.Show("Uploading....");
                    // Iterates over a copy, so items can leave Media during the loop without
                    // breaking the enumeration.
                    foreach (GalleryFile item in MyWellness.VMMultImagePickerStatic.Media.ToList())
                    {
                        // Each file gets its own new Guid. Type and category ids come from the
                        // selected type, and the selected patient's id is used for both the owner
                        // and the creator. The date and comments come from the shared schema
                        // edited in the earlier steps.
                        DocumentsSchema doc = new DocumentsSchema()
                        {
                            SubGroupName = MyWellness.VMPatientHealthStatic.SelectedDocumentType.SubGroupName,
                            GroupName = GroupName,
                            GroupID = MyWellness.VMPatientHealthStatic.SelectedDocumentType.GroupID,
                            DocumentId = Guid.NewGuid(),
                            DocumentExtention = Path.GetExtension(item.Path),
                            Path = item.Path,
                            PatientDemographicsId = MyWellness.VMPatientStatic.SelectedPatient.PatientDemographicsID,
                            DocumentCatId = MyWellness.VMPatientHealthStatic.SelectedDocumentType.DocumentCatID,
                            DocumentName = MyWellness.VMPatientHealthStatic.SelectedDocumentType.SubGroupName,
                            DocumentTypeId = MyWellness.VMPatientHealthStatic.SelectedDocumentType.DocumentTypeID,
                            CreatedBy = MyWellness.VMPatientStatic.SelectedPatient.PatientDemographicsID,
                            CreationDateTime = MyWellness.VMMultImagePickerStatic.SelectedDocumentsSchema.CreationDateTime,
                            Comments = MyWellness.VMMultImagePickerStatic.SelectedDocumentsSchema.Comments,
                        };
                        // Each upload is awaited before the next one starts, so files go up
                        // strictly in order.
                        var d = await MyWellness.VMPatientStatic.UpLoadFile(item, item.ImageBytes, doc);
                    }
                    // Any leftover keeps the wizard on step 3 with the Upload button. For example,
                    // if 1 of 3 files fails, Media holds 1 item and the next tap uploads only that
                    // one.
                    if (MyWellness.VMMultImagePickerStatic.Media.Count > 0)   // a file is taken off the list once it is uploaded
                    {
                        CrossHud.Current.Dismiss();
                        await DisplayAlert(MyWellness.AppName, "The file(s) could not be uploaded. Please try again.", "OK");
                        return;
                    }
                    // Reached only when every file has left Media; the wizard then moves to the
                    // finish view with all three stages marked complete.
                    CurrentStep = 4;
                    CrossHud.Current.Dismiss();
                    documentUploadStatus.DocumentType = StepStatus.Completed;
                    documentUploadStatus.UploadDate = StepStatus.Completed;
                    documentUploadStatus.Report = StepStatus.Completed;
                    step3.IsVisible = false;
                    step4.IsVisible = true;
                    NavigationButton.Text = "Go Back";

                    documentUploadStatus.DocumentType = StepStatus.Completed;
                    documentUploadStatus.UploadDate = StepStatus.Completed;
                    documentUploadStatus.Report = StepStatus.Completed;
                }
                else if (CurrentStep == 4)
                {
                    // Pops from the main page's navigation stack, not from this page's own
                    // Navigation.
                    await Xamarin.Forms.Application.Current.MainPage.Navigation.PopAsync();
                }
                else
                {
                    // Reached on step 2 when no image has been picked, so the wizard stays where
                    // it is.
                    CurrentStep = 2;
                }
            }
        }
    }
}
