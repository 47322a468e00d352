/*
 * Makes the page's "PharmacyDetails" list act as an accordion, keeping at most one LocationPoint
 * open in tappedItem. A tap hides the open card, closes it if it was the one tapped, and otherwise
 * opens the tapped card. A card whose phone still holds the "Loading..." placeholder fetches its
 * phone number and website from the places details service.
 */
using LUMISOFT.MyWellnessPortal;
using Newtonsoft.Json.Linq;
using Prisalin.WellnessPortal.MyModels;
using Syncfusion.ListView.XForms;
using System;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.Behaviors
{
    /// <summary>
    /// The place list of LocationFinder as an accordion: a tapped card opens its call/directions row (and closes the one
    /// open before); a card opened the first time gets the place's phone number and website from the places service.
    /// </summary>
    public class SfListViewAccordionBehavior : Behavior<ContentPage>
    {
        SfListView listview;
        LocationPoint tappedItem;

        protected override void OnAttachedTo(ContentPage bindable)
        {
            base.OnAttachedTo(bindable);
            // The page must contain an SfListView named "PharmacyDetails".
            listview = bindable.FindByName<SfListView>("PharmacyDetails");
            listview.ItemTapped += ListView_ItemTapped;
        }

        protected override void OnDetachingFrom(ContentPage bindable)
        {
            listview.ItemTapped -= ListView_ItemTapped;
            listview = null;
            tappedItem = null;
            base.OnDetachingFrom(bindable);
        }

        private async void ListView_ItemTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            // For example, tap A: A opens. Tap A again: A is hidden and tappedItem cleared. Tap B:
            // B opens. Tap A: B is hidden and A opens.
            if (tappedItem != null && tappedItem.IsVisible)
                tappedItem.IsVisible = false;

            if (tappedItem == e.ItemData)
            {
                tappedItem = null;
                return;
            }

            tappedItem = e.ItemData as LocationPoint;
            // An item that is not a LocationPoint leaves no card open.
            if (tappedItem == null)
                return;
            tappedItem.IsVisible = true;

            // After a fetch, PhoneNumber holds the result or null, never the placeholder, so each
            // place is fetched at most once.
            if (tappedItem.PhoneNumber == "Loading...")
                await LoadContactDetails(tappedItem);
        }

        private static async System.Threading.Tasks.Task LoadContactDetails(LocationPoint place)
        {
            try
            {
                var url = $"{MyWellness.GoogleMapsURI}/maps/api/place/details/json?place_id={place.place_id}&fields=formatted_phone_number,website&key={MyWellness.GoogleKey}";
                var response = await MyWellness.apiClient.GetWithoutBaseAddressAsync(url);
                // A missing "result" gives a null phone number and website through the
                // null-conditional lookups.
                var result = JObject.Parse(await response.Content.ReadAsStringAsync())["result"];
                place.PhoneNumber = (string)result?["formatted_phone_number"];
                place.Website = (string)result?["website"];
                // WebsiteComplete is set only for an absolute URI; otherwise it keeps its earlier
                // value.
                if (Uri.TryCreate(place.Website, UriKind.Absolute, out var website))
                    place.WebsiteComplete = website;
            }
            catch (Exception)
            {
                // Any failure clears the placeholder, so the card shows no number and is not
                // fetched again; Website is left unchanged.
                place.PhoneNumber = null;
            }
        }
    }
}
