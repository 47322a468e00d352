/*
 * A popup page whose cancel and save handlers both close it by awaiting the popup plugin's
 * PopPopupAsync extension on Navigation.
 */
using System;
using Rg.Plugins.Popup.Extensions;
namespace LUMISOFT.MyWellnessPortal
{
    public partial class OptionsChart : Rg.Plugins.Popup.Pages.PopupPage
    {
        public OptionsChart()
        {
            // Builds the XAML-declared controls, which is how the two click handlers below get
            // wired to their buttons.
            InitializeComponent();
        }
       
        async void OnCancel(object sender, EventArgs e)
        {
            await Navigation.PopPopupAsync();
        }
        async void BtnSave_Clicked(System.Object sender, System.EventArgs e)
        {
            await Navigation.PopPopupAsync();
        }
    }
}
