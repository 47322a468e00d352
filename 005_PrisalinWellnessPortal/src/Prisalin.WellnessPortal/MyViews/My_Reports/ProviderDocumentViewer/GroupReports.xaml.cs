/*
 * Hosts a three-step report browser in DocumentCV, which shows one item of a list of views chosen
 * by index: group tiles at 0, a group's document tiles at 1, and a document viewer at 2. Choosing
 * a group binds its documents to the tile view and moves to index 1. Choosing a document gives its
 * path and schema to the viewer, loads it and moves to index 2.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using LUMISOFT.MyWellnessPortal;
using Prisalin.WellnessPortal.MyModels;

namespace Prisalin.WellnessPortal.MyViews.My_Reports.ProviderDocumentViewer
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class GroupReports : ContentView
	{
        private List<ContentView> ReportViews;

		public GroupReports ()
		{
			InitializeComponent ();
            _MyReportGroupTile = new MyReportGroupTile();
            _MyReportTiles = new MyReportTiles();
            _DocumnetViewer = new DocumnetViewer() { BackgroundColor = Color.Black };

            _MyReportGroupTile.SelectGroup += MyReportTiles_SelectGroup;
            _MyReportTiles.SelectedDocument += _MyReportTiles_SelectedDocument;
            ReportViews = new List<ContentView>();
            ReportViews.Add(_MyReportGroupTile);
            ReportViews.Add(_MyReportTiles);
            // The viewer's Content is wrapped in a new black ContentView instead of adding the
            // viewer itself, so index 2 shows that content.
            ReportViews.Add(new ContentView { Content = _DocumnetViewer.Content, BackgroundColor = Color.Black });

            DocumentCV.ItemsSource = ReportViews;
            
		}

        private void _MyReportTiles_SelectedDocument(object sender, EventArgs e)
        {
            // The as-cast expects SelectedDocument to carry DocumentsSchemaArgs, which supplies
            // both the path and the schema.
            DocumentsSchemaArgs data = e as DocumentsSchemaArgs;
            _DocumnetViewer.path = data.Path;
            _DocumnetViewer.ActiveDocumentsSchema = data.Documents;
            _DocumnetViewer.LoadDoc();
            // Index 2 is the wrapped viewer added last in the constructor.
            DocumentCV.SelectedIndex = 2;
        }

        public MyReportGroupTile _MyReportGroupTile {  get; private set; }
        public MyReportTiles _MyReportTiles {  get; private set; }
        public DocumnetViewer _DocumnetViewer {  get; private set; }

        private void MyReportTiles_SelectGroup(object sender, EventArgs e)
        {
            // The as-cast expects SelectGroup to carry DocumentsListArgs, whose Documents become
            // the tile view's binding context.
            DocumentsListArgs data = e as DocumentsListArgs;
            _MyReportTiles.BindingContext = data.Documents;
            DocumentCV.SelectedIndex = 1;
        }
    }
}
