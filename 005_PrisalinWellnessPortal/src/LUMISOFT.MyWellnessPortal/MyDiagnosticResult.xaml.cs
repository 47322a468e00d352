/*
 * Shows one of four diagnostic report groups on a page and switches between them with menu
 * buttons. The constructor adds all four tiles to the CPRadiology layout and hides every tile but
 * General Radiology. OnMenu_Clicked uses a button's label to choose the visible tile, the page
 * title and the numeric document type, then copies the title into the shared
 * SelectedDocumentTitle. The toolbar's plus item opens DocumentUploader with the current Menu
 * label.
 */
using System;
using Xamarin.Forms;
using System.Collections.ObjectModel;
using System.Net.Http;
using Prisalin.WellnessPortal.MyControls.Visual;

namespace LUMISOFT.MyWellnessPortal
{
    public partial class MyDiagnosticResult : ContentPage
    {
        int SelectedIndex;
        readonly MyReportGroupTile _Radiology;
        readonly MyReportGroupTile _MyCTMRIl;
        readonly MyReportGroupTile _MyUltrasound;
        readonly MyReportGroupTile _Cardiology;

        /// <summary>
        /// The sender must be an ExtendedButton, or the cast throws. A label that matches no case
        /// still updates Menu and DocumentType, but it leaves visibility, title and DocumentTypeID
        /// unchanged, so the previous title is published again at the end.
        /// </summary>
        void OnMenu_Clicked(object sender, EventArgs args)
        {
            Menu = ((ExtendedButton)sender).ButtonLabel;
            DocumentType = Menu;
            // Each case hides three tiles and shows one, so only one tile is visible at a time.
            // For example, the label "Ultrasound" sets DocumentTypeID to 5, SelectedIndex to 2 and
            // the title to "Ultrasound".
            switch (DocumentType) {
                case "General Radiology":
                    DocumentTypeID = 1;
                    DocumentType = "General Radiology";
                    _MyCTMRIl.IsVisible = false;
                    _MyUltrasound.IsVisible = false;
                    _Cardiology.IsVisible = false;
                    _Radiology.IsVisible = true;
                    this.Title = "General Radiology";
                    SelectedIndex = 0;
                    break;
                case "CT/MRI":
                    DocumentTypeID = 56;
                    DocumentType = "CT/MRI";
                    _MyCTMRIl.IsVisible = true;
                    _MyUltrasound.IsVisible = false;
                    _Cardiology.IsVisible = false;
                    _Radiology.IsVisible = false;
                    SelectedIndex = 1;
                    this.Title = "CT/MRI";
                    break;
                case "Ultrasound":
                    DocumentTypeID = 5;
                    DocumentType = "Ultrasound";
                    _MyCTMRIl.IsVisible = false;
                    _MyUltrasound.IsVisible = true;
                    _Cardiology.IsVisible = false;
                    _Radiology.IsVisible = false;
                    SelectedIndex = 2;
                    this.Title = "Ultrasound";
                    break;
                case "Cardiology":
                    DocumentTypeID = 3;
                    DocumentType = "Cardiology";
                    _MyCTMRIl.IsVisible = false;
                    _MyUltrasound.IsVisible = false;
                    _Cardiology.IsVisible = true;
                    _Radiology.IsVisible = false;
                    SelectedIndex = 3;
                    this.Title = "Cardiology";
                    break;
            }
            MyWellness.VMPracticeUserStatic.SelectedDocumentTitle = this.Title;
        }

        public int DocumentTypeID { get; set; }
        public string DocumentType { get; private set; }
        /// <summary>
        /// Starts with the same value as the constructor's initial state, so the uploader gets
        /// "General Radiology" before any menu click.
        /// </summary>
        string Menu = "General Radiology";


        public MyDiagnosticResult()
        {
            InitializeComponent();
            this.Title = "General Radiology";
            MyWellness.VMPracticeUserStatic.SelectedDocumentTitle = this.Title;
            DocumentTypeID = 1;
            ToolbarItems.Add(new ToolbarItem
            {
                Order = ToolbarItemOrder.Primary,
                Icon = "plus",
                Command = new Command(async () =>
                {
                    // Menu is read when the command runs, not when it is created, so the uploader
                    // receives the label of the most recently clicked menu.
                    await Navigation.PushAsync(new DocumentUploader(6, Menu));
                })
            });

            // Creates the shared list only when none exists; an existing list is kept as it is.
            if (MyWellness.VMPatientHealthStatic.DocumentDetailList == null)
            {
                MyWellness.VMPatientHealthStatic.DocumentDetailList = new ObservableCollection<DocumentsSchema>();
            }
            _Radiology = new MyReportGroupTile(6, "General Radiology");
            _MyCTMRIl = new MyReportGroupTile(6, "CT/MRI");
            _MyUltrasound = new MyReportGroupTile(6, "Ultrasound");
            _Cardiology = new MyReportGroupTile(1, "Cardiology");
            CPRadiology.Children.Add(_Radiology);
            CPRadiology.Children.Add(_MyCTMRIl);
            CPRadiology.Children.Add(_MyUltrasound);
            CPRadiology.Children.Add(_Cardiology);

            // Hides every tile but General Radiology, so the first view matches the title and
            // DocumentTypeID set above.
            _MyCTMRIl.IsVisible = false;
            _MyUltrasound.IsVisible = false;
            _Cardiology.IsVisible = false;
            SelectedIndex = 0;
        }
    }
}
