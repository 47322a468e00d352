/*
 * Tile content view whose layout comes from its paired XAML, with handlers for collection changes
 * and segmented control selection changes.
 */
using System.Collections.Specialized;
using Xamarin.Forms;
namespace LUMISOFT.MyWellnessPortal
{
	public partial class MyBloodGlucoseChart : Prisalin.WellnessPortal.MyControls.TileContentView
	{
		public MyBloodGlucoseChart()
		{
			// Builds the XAML-declared elements; it must run before any named element is used.
			InitializeComponent();
		}

		void BloodGlucose_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
		}

		void SegmentedControl_SelectionChanged(object sender, Syncfusion.XForms.Buttons.SelectionChangedEventArgs e)
		{
		}
	}
}
