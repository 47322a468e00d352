using System;
using System.Collections.ObjectModel;
using LUMISOFT.MyWellnessPortal.Model;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Syncfusion.XForms.Cards;
using Syncfusion.ListView.XForms;

namespace LUMISOFT.MyWellnessPortal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class HealthEducationTile : ContentView
    {
        /// <summary>
        /// The list only ever holds the given resourceList, so each tapped item is a
        /// PatientEducation.
        /// </summary>
        public HealthEducationTile(ObservableCollection<PatientEducation> resourceList, String headerName)
        {
            InitializeComponent();
            CtrlDocuments.ItemsSource = resourceList;

            CtrlDocuments.ItemTapped += async (view, args) =>
            {

                var item = (PatientEducation) args.ItemData;

                //List Page needs this to tell the detail page not to show the "Next" and "Previous" Buttons
                //We can also use this to tell if the user is coming here from my Condition Modules
                MyWellness.VMPatientEducationalResourceStatic.SelectedPatientEducation = item;

                var color = item.ColorCode;

                await Navigation.PushAsync(new ViewInternetOrMultimediaResource());

            };
        }// End Method
    }// End Class
}// End NameSpace
