/*
 * Loads the tile's XAML layout, then points its data bindings at MyWellness.VmObservationStatic.
 */
using LUMISOFT.MyWellnessPortal;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Prisalin.WellnessPortal
{
	public partial class MyEyeTest : MyControls.TileContentView
	{
		public MyEyeTest ()
		{
			InitializeComponent ();
			this.BindingContext = MyWellness.VmObservationStatic;
		}
	}
}
