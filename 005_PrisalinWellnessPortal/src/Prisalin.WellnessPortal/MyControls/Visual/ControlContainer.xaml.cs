/*
 * Hosts a caller-supplied ContentView inside a XAML-defined container on a page and closes itself
 * by popping the application's main navigation stack.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Prisalin.WellnessPortal.MyControls.Visual
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ControlContainer : ContentPage
    {

        private void CloseWindow(object sender, EventArgs e)
        {
            // Pops the top page of the main page's stack, so this closes this page only when it
            // was pushed there.
            Xamarin.Forms.Application.Current.MainPage.Navigation.PopAsync();
        }

        public ControlContainer(ContentView contentView, string Title)
        {
            InitializeComponent();
            // ContainerObject exists only after InitializeComponent runs, so this step must come
            // after it.
            ContainerObject.Content = contentView;
        }
    }
}
