/*
 * Builds a chart page that hosts six content views in the CPMyChart container and shows one at a
 * time. The constructor creates each view once, adds all of them to the container, then selects
 * the hospital-notes view. Menu buttons pass their ButtonImage string through OnMenu_Clicked into
 * ProcessItems. For a recognised string, ProcessItems sets IsVisible so only the matching view
 * shows and records a SelectedIndex. The views are never recreated, so their state persists while
 * the user switches between them.
 */
using Prisalin.WellnessPortal.MyControls.Visual;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LUMISOFT.MyWellnessPortal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyHealthChart : ContentPage
    {
        /// <summary>
        /// Holds the index of the last recognised menu, and only ProcessItems changes it;
        /// "MyPrescription" and "MyHealthSummary" both give 5.
        /// </summary>
        public int SelectedIndex { get; private set; }
        /// <summary>
        /// The views are created once in the constructor and are readonly, so the same instances
        /// stay in CPMyChart for the page's lifetime.
        /// </summary>
        private readonly MyClinicalNotes _MyClinicalNotes;
        private readonly MyLVCNotes _MyLVCNotes;
        private readonly Prisalin.WellnessPortal.MyViews.ComingSoon _MyMyHealthSummary;
        private readonly MyPrescriptionOrders _MyPrescriptionOrders;
        private readonly MyLabOrders _MyLabOrders;
        private readonly MyDiagnosticsOrders _MyDiagnosticsOrders;

        /// <summary>
        /// Compares Menu with fixed strings in separate if blocks; a string that matches none
        /// leaves visibility and SelectedIndex unchanged. Each block sets all six views, so a new
        /// view needs a line in every block.
        /// </summary>
        private void ProcessItems(string Menu)
        {
            if (Menu == "MyHospitalNotes")
            {
                this._MyClinicalNotes.IsVisible = true;
                this._MyLVCNotes.IsVisible = false;
                this._MyMyHealthSummary.IsVisible = false;
                this._MyPrescriptionOrders.IsVisible = false;
                this._MyLabOrders.IsVisible = false;
                this._MyDiagnosticsOrders.IsVisible = false;
                this.SelectedIndex = 0;
            }
            if (Menu == "MyLVCNotes")
            {
                this._MyClinicalNotes.IsVisible = false;
                this._MyLVCNotes.IsVisible = true;
                this._MyMyHealthSummary.IsVisible = false;
                this._MyPrescriptionOrders.IsVisible = false;
                this._MyLabOrders.IsVisible = false;
                this._MyDiagnosticsOrders.IsVisible = false;
                this.SelectedIndex = 1;
            }
            // "MyEConsultNotes" shows the same view as "MyHealthSummary" but records index 2
            // instead of 5.
            if (Menu == "MyEConsultNotes")
            {
                this._MyClinicalNotes.IsVisible = false;
                this._MyLVCNotes.IsVisible = false;
                this._MyMyHealthSummary.IsVisible = true;
                this._MyPrescriptionOrders.IsVisible = false;
                this._MyLabOrders.IsVisible = false;
                this._MyDiagnosticsOrders.IsVisible = false;
                this.SelectedIndex = 2;
            }
            if (Menu == "MyLab")
            {
                this._MyClinicalNotes.IsVisible = false;
                this._MyLVCNotes.IsVisible = false;
                this._MyMyHealthSummary.IsVisible = false;
                this._MyPrescriptionOrders.IsVisible = false;
                this._MyLabOrders.IsVisible = true;
                this._MyDiagnosticsOrders.IsVisible = false;
                this.SelectedIndex = 3;
            }
            if (Menu == "MyImaging")
            {
                this._MyClinicalNotes.IsVisible = false;
                this._MyLVCNotes.IsVisible = false;
                this._MyMyHealthSummary.IsVisible = false;
                this._MyPrescriptionOrders.IsVisible = false;
                this._MyLabOrders.IsVisible = false;
                this._MyDiagnosticsOrders.IsVisible = true;
                this.SelectedIndex = 4;
            }
            if (Menu == "MyPrescription")
            {
                this._MyClinicalNotes.IsVisible = false;
                this._MyLVCNotes.IsVisible = false;
                this._MyMyHealthSummary.IsVisible = false;
                this._MyPrescriptionOrders.IsVisible = true;
                this._MyLabOrders.IsVisible = false;
                this._MyDiagnosticsOrders.IsVisible = false;
                this.SelectedIndex = 5;
            }
            if (Menu == "MyHealthSummary")
            {
                this._MyClinicalNotes.IsVisible = false;
                this._MyLVCNotes.IsVisible = false;
                this._MyMyHealthSummary.IsVisible = true;
                this._MyPrescriptionOrders.IsVisible = false;
                this._MyLabOrders.IsVisible = false;
                this._MyDiagnosticsOrders.IsVisible = false;
                this.SelectedIndex = 5;
            }
        }

        /// <summary>
        /// The button's ButtonImage value serves as the menu key, so it must equal one of the
        /// strings ProcessItems checks; a sender that is not an ExtendedButton makes the cast yield
        /// null and the property access throw.
        /// </summary>
        private void OnMenu_Clicked(object sender, EventArgs e)
        {
            var Menu = (sender as ExtendedButton).ButtonImage;
            this.ProcessItems(Menu);
        }

        public MyHealthChart()
        {
            // Must run first, because it builds CPMyChart from the XAML and the Children.Add calls
            // below rely on it.
            this.InitializeComponent();

            this._MyClinicalNotes = new MyClinicalNotes();
            this._MyLVCNotes = new MyLVCNotes();
            this._MyMyHealthSummary = new Prisalin.WellnessPortal.MyViews.ComingSoon();
            this._MyPrescriptionOrders = new MyPrescriptionOrders();
            this._MyLabOrders = new MyLabOrders();
            this._MyDiagnosticsOrders = new MyDiagnosticsOrders();

            // All views are added up front and only their IsVisible is toggled later, so a menu
            // change never rebuilds them; the insertion order sets their order in the container.
            this.CPMyChart.Children.Add(this._MyClinicalNotes);
            this.CPMyChart.Children.Add(this._MyLVCNotes);
            this.CPMyChart.Children.Add(this._MyMyHealthSummary);
            this.CPMyChart.Children.Add(this._MyPrescriptionOrders);
            this.CPMyChart.Children.Add(this._MyLabOrders);
            this.CPMyChart.Children.Add(this._MyDiagnosticsOrders);

            // Runs after all six fields are assigned, since ProcessItems touches every view; it
            // makes hospital notes the first visible view, with SelectedIndex 0.
            this.ProcessItems("MyHospitalNotes");
        }
    }
}
