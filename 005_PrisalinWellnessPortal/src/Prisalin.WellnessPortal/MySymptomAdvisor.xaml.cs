/*
 * Collects symptoms plus age, sex and region for either the selected patient or another person,
 * posts them as JSON to a symptom checker service, and opens a results page with the diagnosis it
 * returns. The constructor fills the pickers with fixed option lists, resets the shared
 * symptom-check state and loads the symptom list asynchronously behind a loading overlay. The
 * segment control decides which grid is visible and where the save handler reads age, sex and
 * region: the patient record for segment 0, the pickers for segment 1. All request state lives in
 * the static view models on MyWellness rather than on the page.
 */
using Prisalin.WellnessPortal.Extensions;
using Prisalin.WellnessPortal.MyHelper;
using Prisalin.WellnessPortal.MyStorage;
using LUMISOFT.MyWellnessPortal;
using Newtonsoft.Json;
using Plugin.Hud;
using Plugin.Hud.Abstractions;
using Syncfusion.XForms.ComboBox;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Mail;
using System.Runtime.CompilerServices;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Prisalin.WellnessPortal.MyModels;

namespace Prisalin.WellnessPortal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MySymptomAdvisor : ContentPage
    {
        /// <summary>The symptom checker's service.</summary>
        public static string SymptomCheckerURI { get; set; } = "https://srv.symptomservice.example";

        /// <summary>
        /// Holds the two segments built in the constructor: the patient's name at index 0 and
        /// "Other" at index 1.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Syncfusion.XForms.Buttons.SfSegmentItem> SegmentList { get; set; } = new System.Collections.ObjectModel.ObservableCollection<Syncfusion.XForms.Buttons.SfSegmentItem>();
        List<string> dataSource = new List<string>();
        List<string> TravelOptionList = new List<string>();
        List<string> PregnancyOptionList = new List<string>();
        List<ConditionalOption> OtherAgedOptionList = new List<ConditionalOption>();
        List<string> GenderList = new List<string>();
        DropDownItemStorage dropDownItemStorage = new DropDownItemStorage();
        /// <summary>
        /// Order matters here: the shared symptomsCheck and MedicalConditions are reset before the
        /// symptom load is queued, and the overlay shown at the start is dismissed only when that
        /// load finishes.
        /// </summary>
        public MySymptomAdvisor()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
            }
            CrossHud.Current.Show("Loading Symptoms\nPlease wait...");
            // Bindings resolve against the shared practice-user view model, not against this page,
            // so this page's own properties do not drive those bindings.
            BindingContext = MyWellness.VMPracticeUserStatic;
            MyWellness.VMPracticeUserStatic.SetSystemCheckerPregnancy();
            // The save handler writes the patient's age bracket ID into this fresh WhereToGo
            // object, separately from symptomsCheck.
            MyWellness.VMPracticeUserStatic.WhereToGo = new SymptomsCheck();
            // A null name is replaced so the first segment has a label; the new name is written
            // into the shared selected patient, not a local copy.
            if (MyWellness.VMPatientStatic.SelectedPatient.PatientFullName == null)
            {
                MyWellness.VMPatientStatic.SelectedPatient.PatientFullName = "Jane Doe";
            }
            SegmentList = new System.Collections.ObjectModel.ObservableCollection<Syncfusion.XForms.Buttons.SfSegmentItem>()
            {
                new Syncfusion.XForms.Buttons.SfSegmentItem(){ Text = MyWellness.VMPatientStatic.SelectedPatient.PatientFullName},
                new Syncfusion.XForms.Buttons.SfSegmentItem() {Text="Other"},

            };
            SymptomSegments.ItemsSource = this.SegmentList;
            PregnancyOptions.Add(new ConditionalOption() { Name = "No" });
            PregnancyOptions.Add(new ConditionalOption() { Name = "Yes" });
            PregnancyOptions.Add(new ConditionalOption() { Name = "Not Sure" });
            // Index 2 is "Not Sure", the fallback the save handler reads when the pregnancy picker
            // has no selection; it is set on the field, so no change notification is raised.
            _SelectedPregnancyOption = PregnancyOptions[2];
            foreach (ConditionalOption OrgOpt in PregnancyOptions)
            {
                PregnancyOptionList.Add(OrgOpt.Name);
            }
            // ToArray hands the combo box a copy, so later changes to PregnancyOptions do not
            // reach it, unlike SexOptions below, which gets the list itself.
            PregnancyList.DataSource = PregnancyOptions.ToArray();

            GenderOptions.Add(new ConditionalOption() { Name = "Male" });
            GenderOptions.Add(new ConditionalOption() { Name = "Female" });
            foreach (ConditionalOption OrgOpt in GenderOptions)
            {
                GenderList.Add(OrgOpt.Name);
            }
            SexOptions.DataSource = GenderOptions;

            // Each ID is a string and is sent as the request's region code; the names are only for
            // display.
            TravelOptions.Add(new ConditionalOption() { ID = "1", Name = "Western Europe" });
            TravelOptions.Add(new ConditionalOption() { ID = "2", Name = "Eastern Europe" });
            TravelOptions.Add(new ConditionalOption() { ID = "3", Name = "Central Africa" });
            TravelOptions.Add(new ConditionalOption() { ID = "4", Name = "North Africa" });
            TravelOptions.Add(new ConditionalOption() { ID = "5", Name = "East Africa" });
            TravelOptions.Add(new ConditionalOption() { ID = "6", Name = "Southern Africa" });
            TravelOptions.Add(new ConditionalOption() { ID = "7", Name = "West Africa" });
            TravelOptions.Add(new ConditionalOption() { ID = "8", Name = "Southeast Asia" });
            TravelOptions.Add(new ConditionalOption() { ID = "9", Name = "East Asia" });
            TravelOptions.Add(new ConditionalOption() { ID = "10", Name = "South Asia" });
            TravelOptions.Add(new ConditionalOption() { ID = "11", Name = "Caribbean" });
            TravelOptions.Add(new ConditionalOption() { ID = "12", Name = "North America" });
            TravelOptions.Add(new ConditionalOption() { ID = "13", Name = "Central America" });
            TravelOptions.Add(new ConditionalOption() { ID = "14", Name = "South America (trop)" });
            TravelOptions.Add(new ConditionalOption() { ID = "15", Name = "South America (temp)" });
            TravelOptions.Add(new ConditionalOption() { ID = "16", Name = "Australasia" });
            TravelOptions.Add(new ConditionalOption() { ID = "17", Name = "Middle East" });

            this.SelftTravelOptions.DataSource = TravelOptions;
            // Index 9 is "South Asia" (ID "10"), the default region for both the self and other
            // pickers.
            this.SelftTravelOptions.SelectedItem = TravelOptions[9];

            // Both travel pickers share the same list instance, so a change to TravelOptions
            // affects both.
            this.OtherTravelOptions.DataSource = TravelOptions;
            this.OtherTravelOptions.SelectedItem = TravelOptions[9];

            // IDs are not in list order (for example "older child 6-12 yrs" is "10"); the save
            // handler's self branch maps a computed age onto these same IDs.
            OtherAgedOptions.Add(new ConditionalOption() { ID = "1", Name = "newborn 0-28 d" });
            OtherAgedOptions.Add(new ConditionalOption() { ID = "2", Name = "infant 29 d-1 yr" });
            OtherAgedOptions.Add(new ConditionalOption() { ID = "3", Name = "younger child 1-5 yrs" });
            OtherAgedOptions.Add(new ConditionalOption() { ID = "10", Name = "older child 6-12 yrs" });
            OtherAgedOptions.Add(new ConditionalOption() { ID = "4", Name = "adolescent 13-16 yrs" });
            OtherAgedOptions.Add(new ConditionalOption() { ID = "7", Name = "young adult 17-29 yrs" });
            OtherAgedOptions.Add(new ConditionalOption() { ID = "5", Name = "adult 30-39 yrs" });
            OtherAgedOptions.Add(new ConditionalOption() { ID = "8", Name = "adult 40-49 yrs" });
            OtherAgedOptions.Add(new ConditionalOption() { ID = "9", Name = "adult 50-64 yrs" });
            OtherAgedOptions.Add(new ConditionalOption() { ID = "6", Name = "senior 65 yrs-over" });

            this.AgePickerOptions.DataSource = OtherAgedOptions;
            // A new SymptomsCheck each time the page is built, so values from an earlier visit are
            // not sent again.
            MyWellness.VMPatientStatic.symptomsCheck = new SymptomsCheck();
            MyWellness.VMPracticeUserStatic.MedicalConditions.Clear();
            // Queued onto the main thread, so the constructor returns before the symptoms arrive
            // and the symptom combo box stays empty until the load completes.
            Device.BeginInvokeOnMainThread(async () =>
            {
                await MyWellness.VMPracticeUserStatic.LoadSymptomList();
                // After the load, the collection cleared above is replaced by a new instance, so
                // anything bound to the old instance no longer sees later additions.
                MyWellness.VMPracticeUserStatic.MedicalConditions = new System.Collections.ObjectModel.ObservableCollection<ConditionalOption>();
                SymptomList.DataSource = MyWellness.VMPracticeUserStatic.Symptoms;
                CrossHud.Current.Dismiss();
            });
        }



        ConditionalOption _SelectedPregnancyOption;
        /// <summary>
        /// Each option property's setter raises a change notification under its own name; the
        /// getters return the stored list or item as is.
        /// </summary>
        public ConditionalOption SelectedPregnancyOption
        {
            get
            {
                return _SelectedPregnancyOption;
            }
            set
            {
                _SelectedPregnancyOption = value;
                OnPropertyChanged("SelectedPregnancyOption");
            }
        }
        List<ConditionalOption> _PregnancyOptions = new List<ConditionalOption>();
        public List<ConditionalOption> PregnancyOptions
        {
            get
            {
                return _PregnancyOptions;
            }
            set
            {
                _PregnancyOptions = value;
                OnPropertyChanged("PregnancyOptions");
            }
        }

        ConditionalOption _SelectedGenderOption;
        public ConditionalOption SelectedGenderOption
        {
            get
            {
                return _SelectedGenderOption;
            }
            set
            {
                _SelectedGenderOption = value;
                OnPropertyChanged("SelectedGenderOption");
            }
        }
        List<ConditionalOption> _GenderOptions = new List<ConditionalOption>();
        public List<ConditionalOption> GenderOptions
        {
            get
            {
                return _GenderOptions;
            }
            set
            {
                _GenderOptions = value;
                OnPropertyChanged("GenderOptions");
            }
        }

        List<ConditionalOption> _OtherAgedOptions = new List<ConditionalOption>();
        public List<ConditionalOption> OtherAgedOptions
        {
            get
            {
                return _OtherAgedOptions;
            }
            set
            {
                _OtherAgedOptions = value;
                OnPropertyChanged("OtherAgedOptions");
            }
        }

        List<ConditionalOption> _TravelOptions = new List<ConditionalOption>();
        public List<ConditionalOption> TravelOptions
        {
            get
            {
                return _TravelOptions;
            }
            set
            {
                _TravelOptions = value;
                OnPropertyChanged("TravelOptions");
            }
        }

        List<ConditionalOption> _AgeOptions = new List<ConditionalOption>();
        public List<ConditionalOption> AgeOptions
        {
            get
            {
                return _AgeOptions;
            }
            set
            {
                _AgeOptions = value;
                OnPropertyChanged("AgeOptions");
            }
        }

        public bool Self { get; set; }


        bool CanSubmit()
        {
            bool allow = false;
            allow = MyWellness.VMPatientStatic.symptomsCheck.sex == null;
            allow = MyWellness.VMPatientStatic.symptomsCheck.dob == null;
            allow = MyWellness.VMPatientStatic.symptomsCheck.conditions == null;
            return allow;
        }

        /// <summary>
        /// Builds MedicalConditions from the selected symptoms, fills symptomsCheck from the active
        /// segment, posts it, and on an OK response opens the results page.
        /// </summary>
        private async void BtnSave_Clicked(object sender, EventArgs e)
        {
            // Cleared first so repeated taps rebuild the conditions from the current selection
            // instead of appending to the last one.
            MyWellness.VMPracticeUserStatic.MedicalConditions.Clear();
            if (SymptomList.SelectedItem != null)
            {
                // The selection is read as a list of DropDownItem objects; each item's
                // SubGroupName becomes one condition name.
                foreach (object OrgObj in SymptomList.SelectedItem as IList<object>)
                {
                    string ChosenSymptom = (OrgObj as DropDownItem).SubGroupName;
                    MyWellness.VMPracticeUserStatic.MedicalConditions.Add(new ConditionalOption() { Name = ChosenSymptom });
                }
            }

            // With nothing selected the handler stops here with an alert, before the network check
            // or overlay.
            if (MyWellness.VMPracticeUserStatic.MedicalConditions.Count() == 0)
            {
                await DisplayAlert(MyWellness.AppMode.AppName ?? "", $"Please add medical conditions", "OK");
                return;
            }

            try
            {
                // Only full internet access proceeds; any other state leaves the handler without
                // showing the overlay or any message.
                var current = Connectivity.NetworkAccess;
                switch (current)
                {
                    case NetworkAccess.Internet:

                        CrossHud.Current.Show();
                        // Segment 0 takes age, sex and region from the patient record and the self
                        // travel picker; any other index uses the "Other" pickers.
                        if (SymptomSegments.SelectedIndex == 0)
                        {
                            // The branches run top to bottom and the first match sets the bracket
                            // ID, e.g. age 45 gives "8" and age 70 gives "6"; the ID goes to
                            // WhereToGo.dob, while symptomsCheck.dob later gets the full date.
                            var age = MyWellness.Age(MyWellness.VMPatientStatic.SelectedPatient.DOB.Value);
                            double days = age * 365;
                            if (days > 0 & days <= 28)
                            {
                                MyWellness.VMPracticeUserStatic.WhereToGo.dob = "1";
                            }
                            else if (age <= 1)
                            {
                                MyWellness.VMPracticeUserStatic.WhereToGo.dob = "2";
                            }
                            else if (age > 1 & age <= 5)
                            {
                                MyWellness.VMPracticeUserStatic.WhereToGo.dob = "3";
                            }
                            else if (age >= 6 & age <= 12)
                            {
                                MyWellness.VMPracticeUserStatic.WhereToGo.dob = "10";
                            }

                            else if (age >= 13 & age <= 16)
                            {
                                MyWellness.VMPracticeUserStatic.WhereToGo.dob = "4";
                            }
                            else if (age >= 17 & age <= 29)
                            {
                                MyWellness.VMPracticeUserStatic.WhereToGo.dob = "7";
                            }
                            else if (age >= 30 & age <= 39)
                            {
                                MyWellness.VMPracticeUserStatic.WhereToGo.dob = "5";
                            }
                            else if (age >= 40 & age <= 49)
                            {
                                MyWellness.VMPracticeUserStatic.WhereToGo.dob = "8";
                            }
                            else if (age >= 50 & age <= 64)
                            {
                                MyWellness.VMPracticeUserStatic.WhereToGo.dob = "9";
                            }
                            else if (age >= 65 & age <= 200)
                            {
                                MyWellness.VMPracticeUserStatic.WhereToGo.dob = "6";
                            }
                            // Pregnancy is set only when GenderCheck returns "F"; otherwise the
                            // pregnant value in symptomsCheck is left as it is.
                            if (MyWellness.GenderCheck() == "F")
                            {
                                var Selfage = MyWellness.Age(MyWellness.VMPatientStatic.SelectedPatient.DOB.Value);
                                // Outside ages 13 to 64 the picker is ignored and "0" is sent,
                                // e.g. a 70-year-old gets "0" even if "Yes" was chosen.
                                if (Selfage < 13 | Selfage > 64)
                                {
                                    MyWellness.VMPatientStatic.symptomsCheck.pregnant = "0";

                                }
                                else
                                {
                                    // Maps "Not Sure" to "0", "No" to "1" and "Yes" to "2"; with
                                    // no picker selection the page's SelectedPregnancyOption,
                                    // initially "Not Sure", is used.
                                    switch ((PregnancyList.SelectedItem as ConditionalOption ?? SelectedPregnancyOption).Name)
                                    {
                                        case "Not Sure":
                                            MyWellness.VMPatientStatic.symptomsCheck.pregnant = "0";
                                            break;
                                        case "Yes":
                                            MyWellness.VMPatientStatic.symptomsCheck.pregnant = "2";
                                            break;
                                        case "No":
                                            MyWellness.VMPatientStatic.symptomsCheck.pregnant = "1";

                                            break;
                                        default:
                                            break;
                                    }
                                }
                            }
                            // The date is sent as yyyyMMdd, e.g. 7 March 1985 becomes "19850307";
                            // a null DOB makes Value throw, which lands in the catch below.
                            MyWellness.VMPatientStatic.symptomsCheck.dob = MyWellness.VMPatientStatic.SelectedPatient.DOB.Value.ToString("yyyyMMdd");
                            MyWellness.VMPatientStatic.symptomsCheck.sex = MyWellness.GenderCheck();
                            // The null-conditional makes region null when no travel option is
                            // selected, rather than throwing.
                            MyWellness.VMPatientStatic.symptomsCheck.region = (SelftTravelOptions.SelectedItem as ConditionalOption)?.ID;
                        }
                        else
                        {
                            // With no age chosen "0" is sent; otherwise the ID of the chosen
                            // bracket from OtherAgedOptions.
                            MyWellness.VMPatientStatic.symptomsCheck.dob = (AgePickerOptions.SelectedItem) == null ? "0" : (AgePickerOptions.SelectedItem as ConditionalOption).ID;
                            // Takes the first letter, so "Male" becomes "M" and "Female" becomes
                            // "F"; with no selection the cast yields null, the Name access throws,
                            // and the catch shows the complete-data alert.
                            var gender = (SexOptions.SelectedItem as ConditionalOption).Name;
                            MyWellness.VMPatientStatic.symptomsCheck.sex = gender[0].ToString();
                            // Unlike the self branch, this uses a plain cast, so a missing
                            // selection throws and reaches the catch.
                            MyWellness.VMPatientStatic.symptomsCheck.region = (OtherTravelOptions.SelectedItem as ConditionalOption).ID;
                        }
                        // Conditions are joined with commas and the trailing comma trimmed, e.g.
                        // Cough and Fever give "Cough,Fever," and then "Cough,Fever".
                        MyWellness.VMPatientStatic.symptomsCheck.conditions = string.Empty;
                        foreach (ConditionalOption OrgOp in MyWellness.VMPracticeUserStatic.MedicalConditions)
                        {
                            MyWellness.VMPatientStatic.symptomsCheck.conditions = MyWellness.VMPatientStatic.symptomsCheck.conditions + OrgOp.Name + ",";
                        }
                        MyWellness.VMPatientStatic.symptomsCheck.conditions = MyWellness.VMPatientStatic.symptomsCheck.conditions.TrimEnd(',');

                        // The whole symptomsCheck object is serialized and posted to an absolute
                        // URL built from SymptomCheckerURI plus the diagnose path.
                        var response = await MyWellness.apiClient.PostWithoutBaseAddressAsync(SymptomCheckerURI + "/api/symptomchecker/diagnose", JsonConvert.SerializeObject(MyWellness.VMPatientStatic.symptomsCheck));
                        var responseStream = await response.Content.ReadAsStreamAsync();

                        // Any other status code skips navigation and shows no message; only the
                        // overlay is dismissed.
                        if(response.StatusCode == HttpStatusCode.OK)
                        {
                            var list = responseStream.DeserializeJsonFromStream<DiagnosisResult>();
                            // The triage URL is stored in symptomsCheck.dx before the results page
                            // is pushed with the deserialized result.
                            MyWellness.VMPatientStatic.symptomsCheck.dx = list.DiagnosisChecklist.TriageApiUrl;
                            await Navigation.PushAsync(new SymptonResults(list));
                        }
                        CrossHud.Current.Dismiss();
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any exception in the network block, such as a missing DOB or an empty picker,
                // dismisses the overlay and shows one generic alert.
                CrossHud.Current.Dismiss();
                await Application.Current.MainPage.DisplayAlert(MyWellness.AppName, "Please enter complete data", "OK");
            }

        }

        private void SymptomList_SelectionChanged(object sender, Syncfusion.XForms.ComboBox.SelectionChangedEventArgs e)
        {
        }
        /// <summary>
        /// Index 0 shows the self grid and hides the other; index 1 does the reverse; any other
        /// index leaves both as they are.
        /// </summary>
        private void SymptomSegments_SelectionChanged(object sender, Syncfusion.XForms.Buttons.SelectionChangedEventArgs e)
        {
            if (e.Index == 0)
            {
                SelfGrid.IsVisible = true;
                OthersGrid.IsVisible = false;
            }
            else if (e.Index == 1)
            {
                SelfGrid.IsVisible = false;
                OthersGrid.IsVisible = true;
            }
        }

        private void SymptomChip_ChipClicked(object sender, EventArgs e)
        {

        }

        private void SymptomList_FilterCollectionChanged(object sender, Syncfusion.XForms.ComboBox.FilterCollectionChangedEventArgs e)
        {
        }
    }
}
