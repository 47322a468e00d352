/*
 * Shows an activity tile whose XAML-declared controls bind to the static observation view model
 * shared through MyWellness.
 */
using Prisalin.WellnessPortal.MyControls;
using Prisalin.WellnessPortal.MyModels;
using Rg.Plugins.Popup.Extensions;
using Syncfusion.XForms.Border;
using System;
using Xamarin.Forms;

namespace LUMISOFT.MyWellnessPortal
{
    public partial class MyActivityTile : TileContentView
    {
        public MyActivityTile()
        {
            // Builds the controls from the paired XAML, and the binding context set next is
            // inherited by them.
            InitializeComponent();

            // set binding context
            BindingContext = MyWellness.VmObservationStatic;
        }

        private void OnGraphFilter(object sender, EventArgs args)
        {
        }

        
    }
}
