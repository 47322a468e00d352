/*
 * Code-behind for a XAML content view whose constructor just loads the markup.
 */
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LUMISOFT.MyWellnessPortal
{
    public partial class MyLabOrders : ContentView
    {
        public MyLabOrders() => InitializeComponent();
    }
}
