/*
 * Shows a lab-results page where four report tiles share one container and only one is visible at
 * a time. The constructor builds and adds the tiles, shows Chemistry, and sets the matching title
 * and DocumentTypeID. OnMenu_Clicked switches the visible tile, title, DocumentTypeID and
 * SelectedIndex from the tapped button's label. The current title is copied into shared static
 * state in both places, and the toolbar button opens an uploader for the current menu label.
 */
using Prisalin.WellnessPortal.MyControls.Visual;
using Xamarin.Essentials;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.XForms.Graphics;


namespace LUMISOFT.MyWellnessPortal
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MyLabResult : ContentPage
	{
        int SelectedIndex;

        private readonly MyReportGroupTile _Chemistry;
        private readonly MyReportGroupTile _Hematology;
        private readonly MyReportGroupTile _Microbiology;
        private readonly MyReportGroupTile _Miscellaneous;

        public int DocumentTypeID { get; set; }

        string Menu = "Chemistry";

        /// <summary>
        /// Each recognised label sets all four tile flags, so exactly one tile stays visible. For
        /// example, "Hematology" shows _Hematology and sets DocumentTypeID 45 and SelectedIndex 1.
        /// </summary>
        void OnMenu_Clicked(object sender, EventArgs args)
        {
            try
            {
                // If the sender is not an ExtendedButton, `as` yields null and reading ButtonLabel
                // throws. The catch swallows it before anything else changes.
                Menu = (sender as ExtendedButton).ButtonLabel;

                switch (Menu)
                {
                    case "Chemistry":
                        _Chemistry.IsVisible = true;
                        _Hematology.IsVisible = false;
                        _Microbiology.IsVisible = false;
                        _Miscellaneous.IsVisible = false;

                        DocumentTypeID = 35;
                        Title = Menu;
                        SelectedIndex = 0;
                        break;
                    case "Hematology":
                        _Chemistry.IsVisible = false;
                        _Hematology.IsVisible = true;
                        _Microbiology.IsVisible = false;
                        _Miscellaneous.IsVisible = false;

                        DocumentTypeID = 45;
                        Title = Menu;
                        SelectedIndex = 1;
                        break;
                    case "Microbiology":
                        _Chemistry.IsVisible = false;
                        _Hematology.IsVisible = false;
                        _Microbiology.IsVisible = true;
                        _Miscellaneous.IsVisible = false;

                        DocumentTypeID = 46;
                        Title = Menu;
                        SelectedIndex = 2;
                        break;
                    case "Misc":
                        _Chemistry.IsVisible = false;
                        _Hematology.IsVisible = false;
                        _Microbiology.IsVisible = false;
                        _Miscellaneous.IsVisible = true;

                        DocumentTypeID = 47;
                        Title = Menu;
                        SelectedIndex = 3;
                        break;
                    // An unknown label still replaces Menu, so the uploader later gets that label,
                    // while tiles, title and DocumentTypeID keep their previous values.
                    default:
                        break;
                }

                // This runs after any label, so the static title always matches the page title.
                MyWellness.VMPracticeUserStatic.SelectedDocumentTitle = Title;
            }
            catch (Exception) { }
        }
        public MyLabResult()
        {
            InitializeComponent();

            Title = "Chemistry";
            MyWellness.VMPracticeUserStatic.SelectedDocumentTitle = Title;
            DocumentTypeID = 35;
            // The lambda reads Menu when the toolbar item is tapped, not when it is built, so it
            // picks up later menu clicks.
            ToolbarItems.Add(new ToolbarItem { Icon = "plus", Order = ToolbarItemOrder.Primary, Command = new Command(async () => await Navigation.PushAsync(new DocumentUploader(7, Menu))) });

            // An existing collection is kept, and a new empty one is created only when it is null.
            if (MyWellness.VMPatientHealthStatic.DocumentDetailList == null)
            {
                MyWellness.VMPatientHealthStatic.DocumentDetailList = new System.Collections.ObjectModel.ObservableCollection<DocumentsSchema>();
            }

            _Chemistry = new MyReportGroupTile(7, "Chemistry");
            _Hematology = new MyReportGroupTile(7, "Hematology");
            _Microbiology = new MyReportGroupTile(7, "Microbiology");
            _Miscellaneous = new MyReportGroupTile(7, "Misc");

            CPLab.Children.Add(_Chemistry);
            CPLab.Children.Add(_Hematology);
            CPLab.Children.Add(_Microbiology);
            CPLab.Children.Add(_Miscellaneous);

            // Only Chemistry stays visible, matching the title and DocumentTypeID 35 set above.
            _Hematology.IsVisible = false;
            _Microbiology.IsVisible = false;
            _Miscellaneous.IsVisible = false;

            SelectedIndex = 0;
        }
    }
}
