/*
 * Shows a popup page that hosts either a list of content views bound to the ConferenceDialog
 * control or one view placed directly in its grid, and closes itself by popping the shared popup
 * navigation stack.
 */
using Rg.Plugins.Popup.Extensions;
using Syncfusion.SfRotator.XForms;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Prisalin.WellnessPortal.MyViews.My_Provider_Video_Conf
{
    using Rg.Plugins.Popup.Pages;
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VideoConferenceDialog : PopupPage
    {
        async void OnClose(object sender, EventArgs args)
        {

           // Removes the topmost popup with animation, which closes this dialog only while it is
           // the top popup.
           await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
        }
        public VideoConferenceDialog(List<ContentView> views, bool showIndicators, Thickness thickness)
        {
            InitializeComponent();
            ConferenceDialog.ItemsSource = views;
            Padding = thickness;
        }

        public VideoConferenceDialog(ContentView view,Thickness thickness)
        {
            InitializeComponent();

            // The single view goes into row 1 across both columns, and ConferenceDialog is hidden
            // so only this view is shown.
            GridGroup.Children.Add(view);
            Grid.SetRow(view, 1);
            Grid.SetColumnSpan(view, 2);
            ConferenceDialog.IsVisible = false;
            Padding = thickness;
        }
            public VideoConferenceDialog() => InitializeComponent();
    }
}
