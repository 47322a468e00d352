/*
 * Code-behind for a XAML-defined ContentView whose markup is compiled at build time; the
 * constructor loads that markup.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Prisalin.WellnessPortal.MyViews.My_Reports.Uploader
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Step3 : ContentView
    {
        public Step3()
        {
            // Builds the controls declared in the paired XAML; named elements stay null until this
            // runs.
            InitializeComponent();
        }

        async void BtnUploadDocument_Clicked(object sender, EventArgs e)
        {

        }
    }
}
