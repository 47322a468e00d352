/*
 * Defines a ContentView whose constructor leaves Content unset, so it shows nothing.
 */
using TabbedPage = Xamarin.Forms.TabbedPage;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FM;
namespace LUMISOFT.MyWellnessPortal
{
    public class MyBiometricsView : ContentView
    {
        public MyBiometricsView()
        {
        }
        
    }
}
