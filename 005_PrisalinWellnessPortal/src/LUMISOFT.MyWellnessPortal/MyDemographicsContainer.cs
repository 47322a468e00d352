/*
 * Builds a Syncfusion rotator of five profile slides and sets it as the view's content: a
 * dashboard, details, insurance, address and pharmacy, in that order. Unlike several other
 * containers here, it fills the rotator through DataSource rather than ItemsSource, and it tracks
 * no selected index.
 */
using System;
using System.Collections.Generic;
using Syncfusion.SfRotator.XForms;
using Xamarin.Forms;
using LUMISOFT.MyWellnessPortal.My_Templates.My_Profile;
using Prisalin.WellnessPortal.MyViews.My_Profile;

namespace LUMISOFT.MyWellnessPortal
{
    public class MyDemographicsContainer : ContentView
    {
        /// <summary>
        /// The attribute marks the constructor obsolete, so any code that creates this view is
        /// flagged as using an obsolete member.
        /// </summary>
        [Obsolete]
        public MyDemographicsContainer()
        {
          
            var rotator = new SfRotator();
            var items = new List<SfRotatorItem>();

            var profileTile = new SfRotatorItem
            {
                ItemContent = new CtrlMyProfileDashboard()
            };
            items.Add(profileTile);

            var profileTile1 = new SfRotatorItem
            {
                ItemContent = new CtrlMyProfileDetails()
            };
            items.Add(profileTile1);

            var profileTile2 = new SfRotatorItem
            {
                ItemContent = new PatientInsuranceTile()
            };
            items.Add(profileTile2);

            var profileTile3 = new SfRotatorItem
            {
                ItemContent = new PatientProfileAddress()
            };
            items.Add(profileTile3);

            var profileTile4 = new SfRotatorItem
            {
                ItemContent = new PatientPharmacy()
            };
            items.Add(profileTile4);



            // The slides show in the order they were added to the list.
            rotator.DataSource = items;
            Content = rotator;
        }
    }
}
