/*
 * Opens an external FHIR page in the device browser when an image in this view is tapped, choosing
 * the address by the tapped image's AutomationId.
 */
using System;
using System.Net.Http.Headers;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Prisalin.WellnessPortal.MyViews.My_Fhir
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FhirSubscription : ContentView
    {
        public FhirSubscription()
        {
            InitializeComponent();
        }
       


        async void OnFhirSybscriptionClick(object sender, EventArgs args)
        {
            // The sender must be an Image, because the cast result is used directly.
            var automationId = (sender as Image).AutomationId;
            // Only the exact id "AllScript" opens the authorization request; any other id,
            // including null, opens the second address.
            if (automationId== "AllScript")
                Device.OpenUri(new System.Uri("https://tw171.open.allscripts.com/authorization/connect/authorize?response_type=code&client_id=YOUR_ALLSCRIPTS_CLIENT_ID&redirect_uri=https://portal.example/fhir/allscript/launch&scope=launch%20openid%20profile"));
            else
                Device.OpenUri(new System.Uri("https://fhir-myrecord.sandboxcerner.com/dstu2"));

        }

    }
}
