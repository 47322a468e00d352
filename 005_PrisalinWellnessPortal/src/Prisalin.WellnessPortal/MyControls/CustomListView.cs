/*
 * Two SfListView subclasses that set row height from their allocated height and the app-wide login
 * mode each time layout runs. NavigationListView shows four rows for "Provider" and five for
 * "Nursing Home". CustomListView shows nine rows for "Patient", six for "Provider" and five for
 * "Nursing Home". Any other mode keeps the previous ItemSize.
 */
using Prisalin.WellnessPortal.Extensions;
using Syncfusion.ListView.XForms;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.MyControls
{
    public class NavigationListView : SfListView
    {
        public NavigationListView()
        {
           
        }
        protected override void OnSizeAllocated(double width, double height)
        {
            if (LUMISOFT.MyWellnessPortal.MyWellness.LoginMode == "Provider") 
            {
                // For example, a height of 800 gives rows of 200, so four rows fill the view.
                ItemSize = height /4;
            }
            else if (LUMISOFT.MyWellnessPortal.MyWellness.LoginMode == "Nursing Home")
            {
                ItemSize = height / 5;
            }
            
            base.OnSizeAllocated(width, height);
        }

    }

    public class CustomListView : SfListView
    {
        public CustomListView()
        {
           

        }
        protected override void OnSizeAllocated(double width, double height)
        {
            if (LUMISOFT.MyWellnessPortal.MyWellness.LoginMode == "Patient")
            {
                ItemSize = height / 9;
            }
            else if (LUMISOFT.MyWellnessPortal.MyWellness.LoginMode == "Provider")
            {
                ItemSize = height / 6;
            }
            else if (LUMISOFT.MyWellnessPortal.MyWellness.LoginMode == "Nursing Home")
            {
                ItemSize = height / 5;
            }
            

            base.OnSizeAllocated(width, height);
            // A new SelectionControllerExt is created after every size allocation, so each layout
            // pass replaces the previous controller.
            SelectionController = new Prisalin.WellnessPortal.Extensions.SelectionControllerExt(this);
        }

    }
}
