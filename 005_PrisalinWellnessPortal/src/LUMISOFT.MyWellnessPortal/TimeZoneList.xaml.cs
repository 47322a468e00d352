/*
 * Code-behind for a Xamarin.Forms page whose layout is declared in matching XAML.
 */
using System;
using Xamarin.Forms;

namespace LUMISOFT.MyWellnessPortal
{
	public partial class TimeZoneList : ContentPage
	{

		async void OnTapGestureRecognizerTapped(object sender, EventArgs args)
		{

		}
		public TimeZoneList()
		{
			// Builds the XAML-declared controls, so named elements exist only after this call.
			InitializeComponent();
		}

		public void FilterLocations(string filter)
		{

		}
	}
}
