/*
 * Code-behind for a XAML content view; its constructor does nothing beyond loading markup.
 */
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LUMISOFT.MyWellnessPortal
{
    public partial class MyPrescriptionOrders : ContentView
    {
        public MyPrescriptionOrders() => InitializeComponent();
    }
}
