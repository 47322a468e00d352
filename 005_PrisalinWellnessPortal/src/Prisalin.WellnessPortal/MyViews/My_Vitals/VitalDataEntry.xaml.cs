using LUMISOFT.MyWellnessPortal;
using static LUMISOFT.MyWellnessPortal.MyWellness;
using Prisalin.WellnessPortal.MyModels.DataEntry;
using Syncfusion.XForms.DataForm;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Prisalin.WellnessPortal.MyModels;

namespace Prisalin.WellnessPortal.MyViews.My_Vitals
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VitalDataEntry : ContentPage
    {
        /// <summary>
        /// Reference to the active biometric attribute, taken once in the constructor.
        /// DataForm_Validating reads its Title and its Min/Max/Min2/Max2 bounds. Replacing the
        /// static's active attribute after the page is built does not change which object this page
        /// validates against.
        /// </summary>
        BiometricInfoAttribute biometricInfoAttribute;
        /// <summary>
        /// The branching uses VMPatientObservationStatic.ActiveBindingModelType, not the
        /// vitalDataManager argument. The static must therefore already hold the type that matches
        /// BindFrom before the page is constructed, otherwise the form layout and the PatientTest
        /// cast below go wrong.
        /// </summary>
        public VitalDataEntry(int Templateindex, Enums.BindingModelType vitalDataManager, object BindFrom)
        {
            // Must run first so that dataForm and TitleBar, declared in XAML, exist before any of
            // the settings below touch them.
            InitializeComponent();
            // Assumes an active attribute is set; item.Heading is dereferenced in every branch
            // below, so a null here throws in the constructor.
            var item = VMPatientObservationStatic.ActiveBiometricInfoAttribute;
            biometricInfoAttribute = item;
            dataForm.ContainerType = ContainerType.Outlined;
            dataForm.LayoutOptions = LayoutType.TextInputLayout;
            dataForm.LabelPosition = LabelPosition.Left;
            switch (VMPatientObservationStatic.ActiveBindingModelType)
            {
                case Enums.BindingModelType.Demographics:
                    dataForm.DataObject = BindFrom;
                    dataForm.AutoGenerateItems = true;
                    dataForm.AutoGeneratingDataFormItem += DataForm_AutoGeneratingDataFormItem;
                    dataForm.RegisterEditor("Gender", "DropDown");
                    dataForm.RegisterEditor("LanguageName", "DropDown");
                    dataForm.RegisterEditor("BloodGroup", "DropDown");
                    TitleBar.Title = item.Heading;
                    break;
                // Immunization also auto-generates. Only VaccineName is registered as a drop-down,
                // matching the cast in DataForm_autoGenerateImmunization; that handler hides every
                // field except VaccineName, DateOfOnSet and NextDue.
                case Enums.BindingModelType.Immunization:
                    dataForm.AutoGenerateItems = true;
                    dataForm.DataObject = BindFrom;
                    dataForm.AutoGeneratingDataFormItem += DataForm_autoGenerateImmunization;
                    dataForm.RegisterEditor("VaccineName", "DropDown");
                    TitleBar.Title = item.Heading;
                    break;
                default:
                    // Every other type gets a prebuilt item list for its model type instead of
                    // auto-generation, so no AutoGeneratingDataFormItem handler is attached on
                    // this path.
                    dataForm.Items = ALDANIXForm.GenerateForm(VMPatientObservationStatic.ActiveBindingModelType);
                    TitleBar.Title = item.Heading;
                    break;

            }
            // Assigned after the switch so that every branch, including the default one with
            // explicit items, ends up bound to BindFrom.
            dataForm.DataObject = BindFrom;

            switch (VMPatientObservationStatic.ActiveBindingModelType)
            {
                // These preventive-care types require BindFrom to be a PatientTest. For any other
                // object the 'as' cast gives null and subscribing to PropertyChanged throws a
                // NullReferenceException.
                case Enums.BindingModelType.Mammography:
                case Enums.BindingModelType.Colonoscopy:
                case Enums.BindingModelType.PapSmear:
                case Enums.BindingModelType.Osteoporosis:
                case Enums.BindingModelType.ProstateScreening:
                    (dataForm.DataObject as PatientTest).PropertyChanged += DataFormBehaviorForPreventiveCare_PropertyChanged;
                    break;
                // The remaining types need no property listener; their cases only make the list of
                // known model types explicit.
                case Enums.BindingModelType.Activity:
                    break;
                case Enums.BindingModelType.BodyWeight:
                    break;
                case Enums.BindingModelType.HeartRate:
                    break;
                case Enums.BindingModelType.RespiratoryRate:
                    break;
                case Enums.BindingModelType.BloodPressure:
                    break;
                case Enums.BindingModelType.Temperature:
                    break;
                case Enums.BindingModelType.BloodGlucose:
                    break;
                case Enums.BindingModelType.SugarControl:
                    break;
                case Enums.BindingModelType.CardiacRisk:
                    break;
                case Enums.BindingModelType.DiabeticRisk:
                    break;
                case Enums.BindingModelType.EyeExam:
                    break;
                case Enums.BindingModelType.FootExam:
                    break;
                case Enums.BindingModelType.KidneyDisease:
                    break;
                case Enums.BindingModelType.Problem:
                    break;
                case Enums.BindingModelType.SurgicalHx:
                    break;
                case Enums.BindingModelType.Insurance:
                    break;
                case Enums.BindingModelType.Allergy:
                    break;
                case Enums.BindingModelType.Medication:
                    break;
                case Enums.BindingModelType.FamilyHx:
                    break;
                case Enums.BindingModelType.Demographics:
                    break;
                case Enums.BindingModelType.Immunization:
                    break;
                case Enums.BindingModelType.SmokingStatus:
                    break;
                case Enums.BindingModelType.AlcoholStatus:
                    break;
                case Enums.BindingModelType.DrugSubstance:
                    break;
                case Enums.BindingModelType.ExerciseStatus:
                    break;
            }
            // The page's own bindings resolve against the shared static view model, not against
            // the record given to the form.
            this.BindingContext = VMPatientObservationStatic;
        }
        /// <summary>
        /// Acts only when Findings changes. After the schedule is recomputed on the sender,
        /// UpdateEditor("NextDue") makes the form redraw that field, because the new date was
        /// written to the model and not through the editor.
        /// </summary>
        void DataFormBehaviorForPreventiveCare_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {

            if (e.PropertyName == "Findings")
            {
                var test = (sender as PatientTest);
                ProcessPreventiveCareSchedule(test);
                dataForm.UpdateEditor("NextDue");
            }
        }

        /// <summary>
        /// Derives the next due date from a case-sensitive prefix of Findings. For PapSmear, any
        /// text starting with "N" gives ReadingDate plus three years. For Mammography and
        /// Colonoscopy, text starting with "Normal" gives ReadingDate plus ten years. Any other
        /// findings for these three types set NextDue to the current moment. Osteoporosis and
        /// ProstateScreening keep whatever NextDue they already had.
        /// </summary>
        void ProcessPreventiveCareSchedule(PatientTest patientTest)
        {
            try
            {
                // Blank or whitespace-only Findings returns at once, leaving both NextDue and
                // ExtensionData as they were.
                if (string.IsNullOrWhiteSpace(patientTest.Findings)) return;
                if (VMPatientObservationStatic.ActiveBindingModelType == Enums.BindingModelType.PapSmear)
                {
                    if (patientTest.Findings.StartsWith("N"))
                        patientTest.NextDue = patientTest.ReadingDate.AddYears(3);
                    else
                        patientTest.NextDue = DateTime.Now;
                }
                else if (VMPatientObservationStatic.ActiveBindingModelType == Enums.BindingModelType.Mammography)
                {
                    if (patientTest.Findings.StartsWith("Normal"))
                        patientTest.NextDue = patientTest.ReadingDate.AddYears(10);
                    else
                        patientTest.NextDue = DateTime.Now;
                }
                else if (VMPatientObservationStatic.ActiveBindingModelType == Enums.BindingModelType.Colonoscopy)
                {
                    if (patientTest.Findings.StartsWith("Normal"))
                        patientTest.NextDue = patientTest.ReadingDate.AddYears(10);
                    else
                        patientTest.NextDue = DateTime.Now;
                }
                // When NextDue falls on today's date (the non-normal branch, or a reading date
                // plus the interval that lands today), ExtensionData records empty NextDue and
                // Comments. Otherwise it embeds NextDue.ToString() and Notes in a single-quoted
                // JSON-like string. If NextDue is null, .Value throws, the empty catch absorbs it,
                // and ExtensionData stays unchanged.
                if (patientTest.NextDue.Value.Date == DateTime.Now.Date)
                    patientTest.ExtensionData = "{'NextDue':'','Comments':''}";
                else
                    patientTest.ExtensionData = "{'NextDue':'" + patientTest.NextDue.ToString() + "','Comments':'" + patientTest.Notes + "'}";
            }
            catch
            {

            }
        }

        /// <summary>
        /// Checks a chosen vaccine against prior doses and writes the result into e's IsValid,
        /// ErrorMessage and ValidMessage. Prior doses are entries in
        /// VMPatientHealthStatic.PatientHealth.ImmunizationPatient whose VaccineName matches
        /// exactly. Some vaccines also check the patient's age, computed from SelectedPatient.DOB.
        /// Any exception, such as a null DOB or a null health record, falls to the catch, which
        /// marks the value invalid.
        /// </summary>
        private void UpdateSchedule(ValidatingEventArgs e, string vaccine)
        {
            try
            {
                var Name = vaccine;
                // A blank name marks the value invalid but does not return. Null, empty or
                // single-space names match no case below, so IsValid stays false.
                if (Name == null || Name == "" || Name == " ")
                    e.IsValid = false;
                switch (Name)
                {
                    case "Measles, Mumps, and Rubella":
                        // count is a deferred LINQ query, so each Count() call below enumerates
                        // the immunization list again.
                        var count = VMPatientHealthStatic.PatientHealth.ImmunizationPatient.Where(en => en.VaccineName == Name);
                        var Age = MyWellness.Age(VMPatientStatic.SelectedPatient.DOB.Value);
                        // Age must be strictly between 19 and 60, which means 20 through 59. For
                        // example, age 35 with two recorded doses is valid with the fixed message,
                        // one dose gives the singular message, and zero gives "0 doses". Age 19 or
                        // 60 fails with the error message.
                        if (Age > 19 & Age < 60)
                        {
                            if (count.Count() == 2)
                            {
                                e.ErrorMessage = " ";
                                e.ValidMessage = "You can only take 1 or 2 doses of Measles, Mumps, and Rubella vaccine.";
                                e.IsValid = true;
                            }
                            else if (count.Count() < 2 & count.Count() > 0)
                            {
                                e.ValidMessage = string.Format("You have taken {0} dose of {1} vaccine.", count.Count(), Name);
                            }
                            else
                            {
                                e.ValidMessage = string.Format("You have taken {0} doses of {1} vaccine.", count.Count(), Name);
                            }
                        }
                        else
                        {
                            e.ErrorMessage = string.Format("You can take {0} vaccine if your age is in between 19 to 60.", Name);
                            e.IsValid = false;
                            e.ValidMessage = " ";
                        }
                        break;
                    // Exactly three recorded doses makes the value invalid. The assignment at the
                    // end of this case recomputes IsValid from the count alone, so the result
                    // depends only on whether the count equals three; counts of 0, 1, 2 and 4 all
                    // pass.
                    case "Hepatitis A":
                        count = VMPatientHealthStatic.PatientHealth.ImmunizationPatient.Where(en => en.VaccineName == "Hepatitis A");
                        if (count.Count() == 3)
                        {
                            e.ErrorMessage = "You can only take 2 or 3 doses of Hepatitis A.";
                            e.IsValid = false;
                        }
                        else if (count.Count() < 2 & count.Count() > 0)
                        {
                            e.ValidMessage = string.Format("You have taken {0} dose of {1} vaccine.", count.Count(), Name);
                        }
                        else
                        {
                            e.ValidMessage = string.Format("You have taken {0} doses of {1} vaccine.", count.Count(), Name);
                        }
                        e.IsValid = count.Count() != 3;
                        break;
                    // Same rule as Hepatitis A: invalid only when exactly three doses are
                    // recorded, and the final assignment decides IsValid.
                    case "Hepatitis B":
                        count = VMPatientHealthStatic.PatientHealth.ImmunizationPatient.Where(en => en.VaccineName == "Hepatitis B");
                        if (count.Count() == 3)
                        {
                            e.ErrorMessage = "You can only take 3 doses of Hepatitis B.";
                            e.IsValid = false;
                        }
                        else if (count.Count() < 2 & count.Count() > 0)
                        {
                            e.ValidMessage = string.Format("You have taken {0} dose of {1} vaccine.", count.Count(), Name);
                        }
                        else
                        {
                            e.ValidMessage = string.Format("You have taken {0} doses of {1} vaccine.", count.Count(), Name);
                        }
                        e.IsValid = count.Count() != 3;
                        break;
                    // Exactly two recorded doses is invalid. One dose gives the singular message,
                    // zero gives the not-taken-yet message, and three or more pass with the plural
                    // message because IsValid only tests for a count of exactly two.
                    case "Varicella":
                        count = VMPatientHealthStatic.PatientHealth.ImmunizationPatient.Where(en => en.VaccineName == "Varicella");
                        if (count.Count() == 2)
                        {
                            e.ErrorMessage = "You can only take 2 doses of Varicella.";
                            e.IsValid = false;
                        }
                        else if (count.Count() < 2 & count.Count() > 0)
                        {
                            e.ValidMessage = string.Format("You have taken {0} dose of {1} vaccine.", count.Count(), Name);
                        }
                        else if (count.Count() > 1)
                        {
                            e.ValidMessage = string.Format("You have taken {0} doses of {1} vaccine.", count.Count(), Name);
                        }
                        else
                        {
                            e.ValidMessage = string.Format("You can only take 2 doses of {0} vaccine.You haven't taken {1} vaccine yet.", Name, Name);
                        }
                        e.IsValid = count.Count() != 2;
                        break;
                    // Unlike the cases above, this one uses >= 3, so three or more recorded doses
                    // are all invalid. Zero, one or two doses pass, each with its own message.
                    case "Meningococcal":
                        count = VMPatientHealthStatic.PatientHealth.ImmunizationPatient.Where(en => en.VaccineName == Name);
                        if (count.Count() >= 3)
                        {
                            e.ErrorMessage = "You can only take 2 or 3 doses of Meningococcal.";
                            e.IsValid = false;
                        }
                        else if (count.Count() < 2 & count.Count() > 0)
                        {
                            e.ValidMessage = string.Format("You have taken {0} dose of {1}.", count.Count(), Name);
                        }
                        else if (count.Count() > 1)
                        {

                            e.ValidMessage = string.Format("You have taken {0} doses of {1}.", count.Count(), Name);
                        }
                        else
                        {
                            e.ValidMessage = string.Format("You can only take 2 or 3 doses of {0}.You haven't taken {1} vaccine yet.", Name, Name);
                        }
                        e.IsValid = count.Count() < 3;
                        break;
                    // A single recorded dose is invalid. Zero doses and two or more doses pass,
                    // each with its own message.
                    case "Pneumococcal":
                        count = VMPatientHealthStatic.PatientHealth.ImmunizationPatient.Where(en => en.VaccineName == "Pneumococcal");
                        if (count.Count() == 1)
                        {
                            e.ErrorMessage = "You can only take 1 dose of Pneumococcal.";
                            e.IsValid = false;
                        }
                        else if (count.Count() < 2 & count.Count() > 0)
                        {
                            e.ValidMessage = string.Format("You have taken {0} dose of {1} vaccine.", count.Count(), Name);
                        }
                        else if (count.Count() > 1)
                        {
                            e.ValidMessage = string.Format("You have taken {0} doses of {1} vaccine.", count.Count(), Name);
                        }
                        else
                        {
                            e.ValidMessage = string.Format("You can only take 2 doses of {0} vaccine.You haven't taken {1} vaccine yet.", Name, Name);
                        }
                        e.IsValid = count.Count() != 1;
                        break;
                    // The age test comes before the dose count. Anyone under 60 is invalid
                    // whatever their history. At 60 or older, exactly one recorded dose is
                    // invalid, and any other count passes with the not-taken-yet message.
                    case "Zoster":
                        count = VMPatientHealthStatic.PatientHealth.ImmunizationPatient.Where(en => en.VaccineName == "Zoster");
                        Age = MyWellness.Age(VMPatientStatic.SelectedPatient.DOB.Value);
                        if (Age < 60)
                        {
                            e.ErrorMessage = "You can get Zoster/Shingles vaccine if you are age 60 years or older.";
                            e.IsValid = false;
                        }
                        else if (count.Count() == 1)
                        {
                            e.ErrorMessage = "You can only take 1 dose of Zoster vaccine.";
                            e.IsValid = false;
                        }
                        else
                        {
                            e.ValidMessage = "You haven't taken Zoster vaccine yet.";
                            e.IsValid = true;
                        }
                        break;
                    // The vaccine name contains an en dash, so the switch label and the Where
                    // filter only match names written with that same character. Age over 26 is
                    // invalid first, then exactly three doses; every other count passes.
                    case "HPV–Male":
                        count = VMPatientHealthStatic.PatientHealth.ImmunizationPatient.Where(en => en.VaccineName == "HPV–Male");
                        Age = MyWellness.Age(VMPatientStatic.SelectedPatient.DOB.Value);
                        if (Age > 26)
                        {
                            e.ErrorMessage = "Your age is above 26. You can take 3 doses of HPV–Male vaccine from age 21 to 26.";
                            e.IsValid = false;
                        }
                        else if (count.Count() == 3)
                        {
                            e.ErrorMessage = "You can only take 3 doses of HPV–Male vaccine.";
                            e.IsValid = false;
                        }
                        else if (count.Count() < 2 & count.Count() > 0)
                        {
                            e.ValidMessage = string.Format("You have taken {0} dose of {1} vaccine.", count.Count(), Name);
                            e.IsValid = true;
                        }
                        else if (count.Count() > 1)
                        {
                            e.ValidMessage = string.Format("You have taken {0} doses of {1} vaccine.", count.Count(), Name);
                            e.IsValid = true;
                        }
                        else
                        {
                            e.ValidMessage = string.Format("You can only take 2 doses of {0} vaccine.You haven't taken {1} vaccine yet.", Name, Name);
                            e.IsValid = true;
                        }
                        break;
                    // Only the most recent dose matters. Fewer than 365 whole days since its
                    // DateOfOnSet is invalid. For example, a dose 100 days ago fails, while one
                    // 400 days ago, or no prior dose, passes. A null DateOfOnSet on the latest
                    // entry throws, and the catch then marks the value invalid.
                    case "Influenza":
                        count = VMPatientHealthStatic.PatientHealth.ImmunizationPatient.Where(en => en.VaccineName == Name);
                        if (count.Count() > 0)
                        {
                            // Ordering by DateOfOnSet descending makes FirstOrDefault the latest
                            // recorded dose, which is the one the 365-day window is measured from.
                            var Immunization = VMPatientHealthStatic.PatientHealth.ImmunizationPatient.Where(en => en.VaccineName == Name).OrderByDescending(en => en.DateOfOnSet);
                            var Status = (DateTime.Now.Date - Immunization.FirstOrDefault().DateOfOnSet.Value.Date).Days;
                            if (Status < 365)
                            {
                                e.ErrorMessage = string.Format("You can only take 1 dose of {0} vaccine annualy.", Name);
                                e.IsValid = false;
                                // Leaves the switch early so the valid-path assignments below do
                                // not overwrite the error.
                                break;
                            }
                        }
                        e.ValidMessage = string.Format("You can take {0} vaccine 1 dose annauly.", Name);
                        e.IsValid = true;
                        e.ErrorMessage = string.Empty;
                        break;
                }
            }
            catch
            {
                e.IsValid = false;
            }
        }

        /// <summary>
        /// Runs the schedule recomputation through Device.BeginInvokeOnMainThread against the
        /// form's current DataObject. Unlike DataFormBehaviorForPreventiveCare_PropertyChanged, it
        /// does not call UpdateEditor afterwards.
        /// </summary>
        void VitalDataEntry_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {

            if (e.PropertyName == "Findings")
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    ProcessPreventiveCareSchedule(dataForm.DataObject as PatientTest);
                });
            }
        }
        /// <summary>
        /// Auto-generation hook for immunization records. It shows only VaccineName, DateOfOnSet
        /// and NextDue and hides every other generated field. The visible fields get a leading
        /// label styled by the DataEntryFormStyle application resource; the resource indexer throws
        /// if that key is missing.
        /// </summary>
        void DataForm_autoGenerateImmunization(object sender, AutoGeneratingDataFormItemEventArgs e)
        {
            // The library can raise the event without an item; returning early keeps the Name
            // checks below from dereferencing null.
            if (e.DataFormItem == null)
                return;
            if (e.DataFormItem.Name == "NextDue" || e.DataFormItem.Name == "DateOfOnSet" || e.DataFormItem.Name == "VaccineName")
                e.DataFormItem.IsVisible = true;
            else
                e.DataFormItem.IsVisible = false;
            // The DataFormDropDownItem cast only succeeds because the constructor registered
            // VaccineName as a drop-down. ItemsSource is refilled from GetVaccineList each time
            // the item is generated.
            if (e.DataFormItem != null && e.DataFormItem.Name == "VaccineName")
            {
                e.DataFormItem.TextInputLayoutSettings = new TextInputLayoutSettings() { ReserveSpaceForAssistiveLabels = false, LeadingViewPosition = ViewPosition.Outside, LeadingView = new Label() { Text = "\uE74A", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] } };
                (e.DataFormItem as DataFormDropDownItem).ItemsSource = VMPatientObservationStatic.GetVaccineList();
            }
            else if (e.DataFormItem.Name == "DateOfOnSet" || e.DataFormItem.Name == "NextDue")
            {
                (e.DataFormItem as DataFormDateItem).Format = "dddd, dd MMMM yyyy";
                // The format string produces the full weekday name, a two-digit day, the full
                // month name and a four-digit year. This requires the generated item to be a
                // DataFormDateItem, so these properties must have date types.
                e.DataFormItem.TextInputLayoutSettings = new TextInputLayoutSettings() { LeadingViewPosition = ViewPosition.Outside, LeadingView = new Label() { Text = "\uE793", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] } };
            }
        }
        /// <summary>
        /// Value1 is checked against the attribute's inclusive Min..Max range, except when the
        /// attribute's Title is "Blood Pressure". Value2 is checked against Min2..Max2 only when
        /// the active type is BloodPressure. For example, with Min 40 and Max 200, an input of 200
        /// passes and 201 fails. A null bound makes the lifted comparison false, so the value
        /// fails.
        /// </summary>
        void DataForm_Validating(object sender, ValidatingEventArgs e)
        {
            try
            {
                // Value1 is validated for every model type; only Value2 is limited to the
                // BloodPressure type.
                if (e.PropertyName == "Value1")
                {
                    if (biometricInfoAttribute.Title != "Blood Pressure")
                    {
                        if (e.Value != null)
                        {
                            // Unboxing to decimal? only works when the editor supplies a boxed
                            // decimal. A boxed double or int throws InvalidCastException, and the
                            // empty catch then leaves e as the form set it.
                            decimal? item = (decimal?)e.Value;
                            if (item >= biometricInfoAttribute.Min & item <= biometricInfoAttribute.Max)
                            {
                                e.IsValid = true;
                                e.ErrorMessage = " ";
                            }
                            else
                            {
                                e.IsValid = false;
                                e.ErrorMessage = " ";
                            }
                        }
                        else
                        {
                            // A null Value1 is always invalid, whatever the attribute bounds are.
                            e.ErrorMessage = "";
                            e.IsValid = false;
                            e.ErrorMessage = " ";
                        }
                    }
                }
                else if (e.PropertyName == "Value2" & VMPatientObservationStatic.ActiveBindingModelType == Enums.BindingModelType.BloodPressure)
                {
                    if (e.Value != null)
                    {
                        decimal? item = (decimal?)e.Value;
                        if (item >= biometricInfoAttribute.Min2 & item <= biometricInfoAttribute.Max2)
                        {
                            e.IsValid = true;
                            e.ErrorMessage = " ";
                        }
                        else
                        {
                            e.IsValid = false;
                            e.ErrorMessage = " ";
                        }
                    }
                    else
                    {
                        // A null Value2 for blood pressure is invalid in the same way as a null
                        // Value1.
                        e.IsValid = false;
                        e.ErrorMessage = " ";
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Auto-generation hook for demographics. It matches each generated item by property name,
        /// attaches a leading label styled by the DataEntryFormStyle resource, and fills the
        /// drop-down sources for the three editors registered in the constructor. Names that match
        /// no branch are left with the library defaults.
        /// </summary>
        void DataForm_AutoGeneratingDataFormItem(object sender, AutoGeneratingDataFormItemEventArgs e)
        {
            // Returning on a null item is what makes the null checks in the branches below
            // redundant; the later branches rely on it.
            if (e.DataFormItem == null)
                return;
            if (e.DataFormItem != null && e.DataFormItem.Name == "BloodGroup")
            {
                // The blood group options come from the view model, so the list this drop-down
                // offers is decided there, not on this page.
                e.DataFormItem.TextInputLayoutSettings = new TextInputLayoutSettings() { ReserveSpaceForAssistiveLabels = false, LeadingViewPosition = ViewPosition.Outside, LeadingView = new Label() { Text = "\uE710", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] } };
                (e.DataFormItem as DataFormDropDownItem).ItemsSource = VMPatientObservationStatic.GetBloodGroupList();
            }
            else if (e.DataFormItem != null && e.DataFormItem.Name == "Gender")
            {
                e.DataFormItem.TextInputLayoutSettings = new TextInputLayoutSettings() { ReserveSpaceForAssistiveLabels = false, LeadingViewPosition = ViewPosition.Outside, LeadingView = new Label() { Text = "\uE7C3", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] } };
                // A new two-entry list is built each time the Gender item is generated, so this
                // drop-down offers exactly Male and Female.
                List<string> GenderList = new List<string>();
                GenderList.Add("Male");
                GenderList.Add("Female");
                (e.DataFormItem as DataFormDropDownItem).ItemsSource = GenderList;
            }
            else if (e.DataFormItem != null && e.DataFormItem.Name == "LanguageName")
            {
                // The language options are also supplied by the view model.
                e.DataFormItem.TextInputLayoutSettings = new TextInputLayoutSettings() { ReserveSpaceForAssistiveLabels = false, LeadingViewPosition = ViewPosition.Outside, LeadingView = new Label() { Text = "\uE7C1", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] } };
                (e.DataFormItem as DataFormDropDownItem).ItemsSource = VMPatientObservationStatic.GetLanguageList();
            }
            else if (e.DataFormItem != null && e.DataFormItem.Name == "Height")
            {
                e.DataFormItem.TextInputLayoutSettings = new TextInputLayoutSettings() { ReserveSpaceForAssistiveLabels = false, LeadingViewPosition = ViewPosition.Outside, LeadingView = new Label() { Text = "\uE7CD", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] } };
            }
            //User Deatils
            else if (e.DataFormItem.Name == "LastName" || e.DataFormItem.Name == "EmergencyName"
               || e.DataFormItem.Name == "FirstName")
            {
                e.DataFormItem.TextInputLayoutSettings = new TextInputLayoutSettings() { ReserveSpaceForAssistiveLabels = false, LeadingViewPosition = ViewPosition.Outside, LeadingView = new Label() { Text = "\uE7C2", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] } };
            }
            else if (e.DataFormItem.Name == "DOB" || e.DataFormItem.Name == "DateOfOnSet" || e.DataFormItem.Name == "NextDue")
            {
                (e.DataFormItem as DataFormDateItem).Format = "dddd, dd MMMM yyyy";
                // Date fields use the same long weekday-day-month-year format as the immunization
                // form. Leaving ReserveSpaceForAssistiveLabels at its default here and in the
                // immunization date branch is the only difference from the other text fields'
                // settings.
                e.DataFormItem.TextInputLayoutSettings = new TextInputLayoutSettings() { LeadingViewPosition = ViewPosition.Outside, LeadingView = new Label() { Text = "\uE7C0", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] } };
            }
            //PharmacyContact Details
            else if (e.DataFormItem.Name == "PharmacyAddress" || e.DataFormItem.Name == "AddressLine1" || e.DataFormItem.Name == "AddressLine2")
            {
                e.DataFormItem.TextInputLayoutSettings = new TextInputLayoutSettings() { ReserveSpaceForAssistiveLabels = false, LeadingViewPosition = ViewPosition.Outside, LeadingView = new Label() { Text = "\uE7C5", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] } };
            }

            else if (e.DataFormItem.Name == "City")
            {
                e.DataFormItem.TextInputLayoutSettings = new TextInputLayoutSettings() { ReserveSpaceForAssistiveLabels = false, LeadingViewPosition = ViewPosition.Outside, LeadingView = new Label() { Text = "\uE7C6", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] } };
            }
            else if (e.DataFormItem.Name == "State")
            {
                e.DataFormItem.TextInputLayoutSettings = new TextInputLayoutSettings() { ReserveSpaceForAssistiveLabels = false, LeadingViewPosition = ViewPosition.Outside, LeadingView = new Label() { Text = "\uE7C7", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] } };
            }
            else if (e.DataFormItem.Name == "Zip")
            {
                e.DataFormItem.TextInputLayoutSettings = new TextInputLayoutSettings() { ReserveSpaceForAssistiveLabels = false, LeadingViewPosition = ViewPosition.Outside, LeadingView = new Label() { Text = "\uE7C8", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] } };
            }
            //Phone/Email
            else if (e.DataFormItem.Name == "MobilePhone")
            {
                e.DataFormItem.TextInputLayoutSettings = new TextInputLayoutSettings() { ReserveSpaceForAssistiveLabels = false, LeadingViewPosition = ViewPosition.Outside, LeadingView = new Label() { Text = "\uE7C9", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] } };
            }
            else if (e.DataFormItem.Name == "Email")
            {
                e.DataFormItem.TextInputLayoutSettings = new TextInputLayoutSettings() { ReserveSpaceForAssistiveLabels = false, LeadingViewPosition = ViewPosition.Outside, LeadingView = new Label() { Text = "\uE7CA", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] } };
            }
            else if (e.DataFormItem.Name == "PharmacyTel" || e.DataFormItem.Name == "EmergencyPhone")
            {
                e.DataFormItem.TextInputLayoutSettings = new TextInputLayoutSettings() { ReserveSpaceForAssistiveLabels = false, LeadingViewPosition = ViewPosition.Outside, LeadingView = new Label() { Text = "\uE7CB", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] } };
            }
            else if (e.DataFormItem.Name == "PharmacyName")
            {
                e.DataFormItem.TextInputLayoutSettings = new TextInputLayoutSettings() { ReserveSpaceForAssistiveLabels = false, LeadingViewPosition = ViewPosition.Outside, LeadingView = new Label() { Text = "\uE767", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] } };
            }
            else if (e.DataFormItem.Name == "PharmacyFax")
            {
                e.DataFormItem.TextInputLayoutSettings = new TextInputLayoutSettings() { ReserveSpaceForAssistiveLabels = false, LeadingViewPosition = ViewPosition.Outside, LeadingView = new Label() { Text = "\uE7CC", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] } };
            }
        }
    }
}
