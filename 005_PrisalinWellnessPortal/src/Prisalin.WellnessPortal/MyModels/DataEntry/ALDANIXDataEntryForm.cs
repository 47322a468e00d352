/*
 * Builds the Syncfusion data-form item lists that decide which editors appear, and in what order,
 * on the data-entry screen for each kind of health record. GenerateForm is the public entry point:
 * it switches on a BindingModelType and either assembles the list inline or hands off to one of
 * the private builders for screening tests, single readings, smoking, alcohol, drug use and
 * exercise. Some of these paths also read the static
 * MyWellnessPortal.MyWellness.VMPatientObservationStatic state, so its ActiveBindingModelType and
 * ActiveBiometricInfoAttribute must describe the record being entered before a form is generated.
 * Each call returns a brand-new collection of new items and views, or null for a type that has no
 * case.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Prisalin.WellnessPortal.Enums;
using Xamarin.Forms;
using Syncfusion.XForms.DataForm;
using MyWellnessPortal = LUMISOFT.MyWellnessPortal;
namespace Prisalin.WellnessPortal.MyModels.DataEntry
{
    /// <summary>
    /// Stateless factory for data-form layouts. Each item's Name is the key the data form uses to
    /// match it to a property of the bound object, so renaming an item here without renaming that
    /// property breaks the binding. Every leading icon label takes its look from the
    /// "DataEntryFormStyle" application resource. Application.Current must therefore exist, and
    /// that key must resolve to a Style, before any builder runs. Otherwise the resource lookup or
    /// the (Style) cast throws.
    /// </summary>
    public class ALDANIXDataEntryForm
    {
        public List<DataEntryForms> ALDANIXDataEntryForms = new List<DataEntryForms>();
        /// <summary>
        /// No setup is needed. Every builder takes its inputs from its argument, the static
        /// observation state and the application resources, not from instance fields.
        /// </summary>
        public ALDANIXDataEntryForm()
        {
        }
        #region GeneralForm
        /// <summary>
        /// Shared layout for the screening and examination records, reached from GenerateForm for
        /// seven exam types. The Findings choices come from the static ActiveBindingModelType, not
        /// from the type passed to GenerateForm. The two values must therefore agree, or the wrong
        /// list, or no Findings field at all, appears.
        /// </summary>
        ObservableCollection<DataFormItemBase> GenerateTestForm()
        {
            // A new collection per call. The data form can own it without affecting any other form
            // built by this class.
            ObservableCollection<DataFormItemBase> editorItems = new ObservableCollection<DataFormItemBase>();

            // Date of the test, bound to ReadingDate. The same property name is used by most
            // reading forms, so one bound object shape can serve several record types.
            editorItems.Add(new DataFormDateItem()
            {
                Name = "ReadingDate",
                Editor = "Date",
                LabelText = "Date",
                TextInputLayoutSettings = new TextInputLayoutSettings()
                {
                    LeadingView = new Label() { Text = "\uE793", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                    LeadingViewPosition = ViewPosition.Inside,
                },
            });
            // Time of the test, bound to ReadingTime and placed straight after the date so the two
            // read as one timestamp.
            editorItems.Add(new DataFormTimeItem()
            {
                Name = "ReadingTime",
                Editor = "Time",
                LabelText = "Time",
                TextInputLayoutSettings = new TextInputLayoutSettings()
                {
                    LeadingView = new Label() { Text = "\uE794", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                    LeadingViewPosition = ViewPosition.Inside,
                },

            });
            // Free-text field for who carried out the test. It appears only in this layout.
            editorItems.Add(new DataFormTextItem()
            {
                Name = "DoneBy",
                Editor = "Text",
                LabelText = "Done By",
                TextInputLayoutSettings = new TextInputLayoutSettings()
                {
                    LeadingView = new Label() { Text = "\uE719", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                    LeadingViewPosition = ViewPosition.Inside,
                },

            });

            // Picks the Findings list from the static type rather than from a parameter. Trace:
            // EyeExam matches this first branch and gets the two-choice Normal/Abnormal list.
            // Mammography skips it and takes the else-if branch. Any other static value, for
            // example HeartRate left over from a previous screen, matches neither branch, and the
            // form is built without a Findings item.
            if (MyWellnessPortal.MyWellness.VMPatientObservationStatic.ActiveBindingModelType == BindingModelType.EyeExam || MyWellnessPortal.MyWellness.VMPatientObservationStatic.ActiveBindingModelType == BindingModelType.FootExam || MyWellnessPortal.MyWellness.VMPatientObservationStatic.ActiveBindingModelType == BindingModelType.ProstateScreening || MyWellnessPortal.MyWellness.VMPatientObservationStatic.ActiveBindingModelType == BindingModelType.PapSmear || MyWellnessPortal.MyWellness.VMPatientObservationStatic.ActiveBindingModelType == BindingModelType.Osteoporosis || MyWellnessPortal.MyWellness.VMPatientObservationStatic.ActiveBindingModelType == BindingModelType.Colonoscopy)
            {
                // Two-choice Findings list for the general exams. The leading icon is read from
                // ActiveBiometricInfoAttribute.Icon, so that attribute must be non-null here. The
                // red asterisk is only a label in the trailing slot; nothing in this class checks
                // that a choice is made.
                editorItems.Add(new DataFormDropDownItem()
                {
                    Name = "Findings",
                    Editor = "DropDown",
                    LabelText = "Findings",
                    ItemsSource = new List<string>() { "Normal", "Abnormal", },
                    TextInputLayoutSettings = new TextInputLayoutSettings()
                    {
                        LeadingView = new Label() { Text = MyWellnessPortal.MyWellness.VMPatientObservationStatic.ActiveBiometricInfoAttribute.Icon, Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                        LeadingViewPosition = ViewPosition.Inside,
                        TrailingViewPosition = ViewPosition.Inside,
                        TrailingView = new Label() { TextColor = Color.Red, Text = "*" },
                    },

                });
            }
            else if (MyWellnessPortal.MyWellness.VMPatientObservationStatic.ActiveBindingModelType == BindingModelType.Mammography)
            {
                // Mammography gets a longer, eight-entry Findings list instead of Normal/Abnormal.
                // It is still bound to the same Findings property, so the stored value is one of
                // these strings. The choices are shown in the order listed here.
                editorItems.Add(new DataFormDropDownItem()
                {
                    Name = "Findings",
                    Editor = "DropDown",
                    LabelText = "Findings",
                    ItemsSource = new List<string>() { "Benign finding(s)", "Highly suggestive of malignancy", "Inconclusive", "Known biopsy – proven malignancy", "Negative", "Normal", "Probably benign", "Suspicious abnormality" },
                    TextInputLayoutSettings = new TextInputLayoutSettings()
                    {
                        LeadingView = new Label() { Text = MyWellnessPortal.MyWellness.VMPatientObservationStatic.ActiveBiometricInfoAttribute.Icon, Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                        LeadingViewPosition = ViewPosition.Inside,
                        TrailingViewPosition = ViewPosition.Inside,
                        TrailingView = new Label() { TextColor = Color.Red, Text = "*" },
                    },

                });
            }

            // Date for the next test, bound to NextDue. It is added after Findings in both
            // branches, so it always follows the result whether or not a Findings item was added.
            editorItems.Add(new DataFormDateItem()
            {
                Name = "NextDue",
                Editor = "Date",
                LabelText = "Next Due",
                TextInputLayoutSettings = new TextInputLayoutSettings()
                {
                    LeadingView = new Label() { Text = "\uE793", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                    LeadingViewPosition = ViewPosition.Inside,
                },

            });

            // Last field of the test layout: a comments entry bound to the Notes property, with
            // the label "Comments".
            editorItems.Add(new DataFormDateItem()
            {
                Name = "Notes",
                Editor = "Editor",
                LabelText = "Comments",
                TextInputLayoutSettings = new TextInputLayoutSettings()
                {
                    LeadingView = new Label() { Text = "\uE706", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                    LeadingViewPosition = ViewPosition.Inside,
                },

            });

            // Items are returned in the order they were added, which is the order the form shows
            // them: date, time, done by, optional findings, next due, comments.
            return editorItems;
        }

        /// <summary>
        /// Layout shared by the simple one-number readings: Activity, BodyWeight, HeartRate,
        /// RespiratoryRate and Temperature. Its label, unit placeholder, icon and decimal precision
        /// all come from the static observation state. The same three-field shape therefore renders
        /// differently for each of those types.
        /// </summary>
        ObservableCollection<DataFormItemBase> GenerateSingleValueForm()
        {
            // Fresh collection per call, so the returned list can be modified by the caller
            // without affecting later forms.
            ObservableCollection<DataFormItemBase> editorItems = new ObservableCollection<DataFormItemBase>();

            // Reading date bound to ReadingDate. Here it is labelled "Reading Date", where the
            // test layout uses plain "Date".
            editorItems.Add(new DataFormDateItem()
            {
                Name = "ReadingDate",
                Editor = "Date",
                LabelText = "Reading Date",
                TextInputLayoutSettings = new TextInputLayoutSettings()
                {
                    LeadingView = new Label() { Text = "\uE793", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                    LeadingViewPosition = ViewPosition.Inside,
                },
            });
            // Reading time bound to ReadingTime, kept next to the date.
            editorItems.Add(new DataFormTimeItem()
            {
                Name = "ReadingTime",
                Editor = "Time",
                LabelText = "Reading Time",
                TextInputLayoutSettings = new TextInputLayoutSettings()
                {
                    LeadingView = new Label() { Text = "\uE794", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                    LeadingViewPosition = ViewPosition.Inside,
                },

            });
            // The single measured value, bound to Value1. With AllowNull set, a cleared box gives
            // null instead of zero, so the caller can tell "not entered" apart from a real 0. The
            // label text, placeholder unit and icon are read from ActiveBiometricInfoAttribute,
            // which must be non-null. Decimal digits come from the static type: Temperature or
            // BodyWeight allow 2, so 98.65 can be typed. Every other type allows 0, so HeartRate
            // takes whole numbers like 72.
            editorItems.Add(new DataFormNumericItem
            {
                Name = "Value1",
                AllowNull = true,
                Editor = "Numeric",
                LabelText = MyWellnessPortal.MyWellness.VMPatientObservationStatic.ActiveBiometricInfoAttribute.Title,
                MaximumNumberDecimalDigits = (MyWellnessPortal.MyWellness.VMPatientObservationStatic.ActiveBindingModelType == BindingModelType.Temperature || MyWellnessPortal.MyWellness.VMPatientObservationStatic.ActiveBindingModelType == BindingModelType.BodyWeight) ? 2 : 0,
                PlaceHolderText = MyWellnessPortal.MyWellness.VMPatientObservationStatic.ActiveBiometricInfoAttribute.Unit,
                TextInputLayoutSettings = new TextInputLayoutSettings()
                {
                    LeadingView = new Label() { Text = MyWellnessPortal.MyWellness.VMPatientObservationStatic.ActiveBiometricInfoAttribute.Icon, Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                    LeadingViewPosition = ViewPosition.Inside
                }
            });

            // Three items are returned: date, time, value.
            return editorItems;
        }
        /// <summary>
        /// Maps a record type to its ordered list of form items. Each call builds new item objects
        /// and new Label views, so no view instance is ever shared between two forms. A type
        /// without a case below falls out of the switch and returns null, so callers must check for
        /// null before handing the result to the data form.
        /// </summary>
        public ObservableCollection<DataFormItemBase> GenerateForm(BindingModelType bindingModelType)
        {
            // Every case ends in a return, so no case falls through into the next. The stacked
            // exam labels further down share a single body.
            switch (bindingModelType)
            {
                // Smoking status has its own layout with paired quantity and duration fields.
                case BindingModelType.SmokingStatus:
                    // The builder is called through this here; it is the same instance call as the
                    // ones without the prefix.
                    return this.GenerateSmokingStatusForm();

                // Alcohol status delegates to its own builder, which offers status, usage and
                // duration choices.
                case BindingModelType.AlcoholStatus:
                    return GenerateAlcoholStatusForm();

                // Exercise status delegates to GenerateExcerciseForm, spelled as declared below.
                case BindingModelType.ExerciseStatus:
                    return GenerateExcerciseForm();

                // Drug or substance use delegates to its builder, which adds substance, quantity
                // and route choices.
                case BindingModelType.DrugSubstance:
                    return GenerateDrugSubstanceForm();

                // Activity and the next three cases reuse the single-value layout. That layout
                // reads the static ActiveBindingModelType for precision, so the static value
                // should match the type passed in here.
                case BindingModelType.Activity:
                    return GenerateSingleValueForm();

                // Body weight also uses the single-value layout. It gets 2 decimal digits only if
                // the static type is BodyWeight too.
                case BindingModelType.BodyWeight:
                    return GenerateSingleValueForm();

                // Heart rate uses the single-value layout with whole-number input.
                case BindingModelType.HeartRate:
                    return GenerateSingleValueForm();

                // Respiratory rate uses the single-value layout with whole-number input.
                case BindingModelType.RespiratoryRate:
                    return GenerateSingleValueForm();

                // Blood pressure needs two numbers, so it builds its own list: date, time, then
                // Value1 and Value2.
                case BindingModelType.BloodPressure:
                    ObservableCollection<DataFormItemBase> editorItemsBP = new ObservableCollection<DataFormItemBase>();

                    // Reading date for the blood pressure entry, same binding as the single-value
                    // layout.
                    editorItemsBP.Add(new DataFormDateItem()
                    {
                        Name = "ReadingDate",
                        Editor = "Date",
                        LabelText = "Reading Date",
                        TextInputLayoutSettings = new TextInputLayoutSettings()
                        {
                            LeadingView = new Label() { Text = "\uE793", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                            LeadingViewPosition = ViewPosition.Inside,
                        },
                    });
                    // Reading time for the blood pressure entry.
                    editorItemsBP.Add(new DataFormTimeItem()
                    {
                        Name = "ReadingTime",
                        Editor = "Time",
                        LabelText = "Reading Time",
                        TextInputLayoutSettings = new TextInputLayoutSettings()
                        {
                            LeadingView = new Label() { Text = "\uE794", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                            LeadingViewPosition = ViewPosition.Inside,
                        },

                    });
                    // First pressure value, bound to Value1 and labelled from
                    // ActiveBiometricInfoAttribute.Title. No MaximumNumberDecimalDigits is set
                    // here, unlike the single-value layout, so precision is whatever the numeric
                    // item uses by default.
                    editorItemsBP.Add(new DataFormNumericItem
                    {
                        Name = "Value1",
                        AllowNull = true,
                        Editor = "Numeric",
                        LabelText = MyWellnessPortal.MyWellness.VMPatientObservationStatic.ActiveBiometricInfoAttribute.Title,
                        PlaceHolderText = MyWellnessPortal.MyWellness.VMPatientObservationStatic.ActiveBiometricInfoAttribute.Unit,
                        TextInputLayoutSettings = new TextInputLayoutSettings()
                        {
                            LeadingView = new Label() { Text = "\uE70E", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                            LeadingViewPosition = ViewPosition.Inside
                        }
                    });
                    // Second pressure value, bound to Value2 and labelled from Title2. It reuses
                    // the same Unit placeholder as Value1, so both boxes show the one unit string.
                    editorItemsBP.Add(new DataFormNumericItem
                    {
                        Name = "Value2",
                        AllowNull = true,
                        Editor = "Numeric",
                        LabelText = MyWellnessPortal.MyWellness.VMPatientObservationStatic.ActiveBiometricInfoAttribute.Title2,
                        PlaceHolderText = MyWellnessPortal.MyWellness.VMPatientObservationStatic.ActiveBiometricInfoAttribute.Unit,
                        TextInputLayoutSettings = new TextInputLayoutSettings()
                        {
                            LeadingView = new Label() { Text = "\uE70E", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                            LeadingViewPosition = ViewPosition.Inside
                        }
                    });
                    // Four items for blood pressure.
                    return editorItemsBP;

                // Temperature reuses the single-value layout. It gets two decimals when the static
                // type is also Temperature.
                case BindingModelType.Temperature:
                    return GenerateSingleValueForm();

                // Blood glucose has fixed labels here instead of reading them from the static
                // attribute, so it does not depend on ActiveBiometricInfoAttribute.
                case BindingModelType.BloodGlucose:
                    ObservableCollection<DataFormItemBase> editorItemsBG = new ObservableCollection<DataFormItemBase>();

                    // The glucose value comes first in this form, before the date and time, unlike
                    // the other reading forms. Label and "mg/dl" placeholder are fixed text.
                    // AllowNull keeps an empty box as null. The red asterisk is a visual marker
                    // only.
                    editorItemsBG.Add(new DataFormNumericItem
                    {
                        Name = "Value1",
                        AllowNull = true,
                        Editor = "Numeric",
                        LabelText = "Blood Glucose",
                        PlaceHolderText = "mg/dl",
                        TextInputLayoutSettings = new TextInputLayoutSettings()
                        {
                            LeadingView = new Label() { Text = "\uE70E", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                            LeadingViewPosition = ViewPosition.Inside,
                            TrailingViewPosition = ViewPosition.Inside,
                            TrailingView = new Label() { TextColor = Color.Red, Text = "*" },
                        },

                    });

                    // Reading date, placed after the value for this record type.
                    editorItemsBG.Add(new DataFormDateItem()
                    {
                        Name = "ReadingDate",
                        Editor = "Date",
                        LabelText = "Reading Date",
                        TextInputLayoutSettings = new TextInputLayoutSettings()
                        {
                            LeadingView = new Label() { Text = "\uE793", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                            LeadingViewPosition = ViewPosition.Inside,
                        },
                    });
                    // Reading time follows the date.
                    editorItemsBG.Add(new DataFormTimeItem()
                    {
                        Name = "ReadingTime",
                        Editor = "Time",
                        LabelText = "Reading Time",
                        TextInputLayoutSettings = new TextInputLayoutSettings()
                        {
                            LeadingView = new Label() { Text = "\uE794", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                            LeadingViewPosition = ViewPosition.Inside,
                        },

                    });

                    // Meal timing, bound to Meal. The stored value is one of the seven strings
                    // listed, so any code that compares against them must use the same spelling.
                    editorItemsBG.Add(new DataFormDropDownItem()
                    {
                        Name = "Meal",
                        Editor = "DropDown",
                        LabelText = "Meal",
                        ItemsSource = new List<string>() { "Pre-Breakfast", "Post-Breakfast", "Pre-Lunch", "Post-Lunch", "Pre-Dinner", "Post-Dinner", "Night", },
                        TextInputLayoutSettings = new TextInputLayoutSettings()
                        {
                            LeadingView = new Label() { Text = "\uE755", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                            LeadingViewPosition = ViewPosition.Inside,
                        },
                    });
                    // Whether the reading was taken before or after medication, bound to
                    // Medication with two fixed choices.
                    editorItemsBG.Add(new DataFormDropDownItem()
                    {
                        Name = "Medication",
                        Editor = "DropDown",
                        LabelText = "Medication",
                        ItemsSource = new List<string>() { "Pre-Medication", "Post-Medication" },
                        TextInputLayoutSettings = new TextInputLayoutSettings()
                        {
                            LeadingView = new Label() { Text = "\uE757", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                            LeadingViewPosition = ViewPosition.Inside,
                        },
                    });

                    // Five items for blood glucose: value, date, time, meal, medication.
                    return editorItemsBG;

                // Sugar control records a lab result with a follow-up date and comments, similar
                // in shape to the test layout but with a numeric result.
                case BindingModelType.SugarControl:
                    ObservableCollection<DataFormItemBase> editorItemsSC = new ObservableCollection<DataFormItemBase>();

                    // Bound to ReadingDate but labelled "Performed On", and marked with the red
                    // asterisk. The stored property stays ReadingDate whatever the label says.
                    editorItemsSC.Add(new DataFormDateItem()
                    {
                        Name = "ReadingDate",
                        Editor = "Date",
                        LabelText = "Performed On",
                        TextInputLayoutSettings = new TextInputLayoutSettings()
                        {
                            LeadingView = new Label() { Text = "\uE793", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                            LeadingViewPosition = ViewPosition.Inside,
                            TrailingViewPosition = ViewPosition.Inside,
                            TrailingView = new Label() { TextColor = Color.Red, Text = "*" },
                        },
                    });
                    // Reading time for the lab result.
                    editorItemsSC.Add(new DataFormTimeItem()
                    {
                        Name = "ReadingTime",
                        Editor = "Time",
                        LabelText = "Reading Time",
                        TextInputLayoutSettings = new TextInputLayoutSettings()
                        {
                            LeadingView = new Label() { Text = "\uE794", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                            LeadingViewPosition = ViewPosition.Inside,
                        },

                    });
                    // Hemoglobin A1C value, bound to Value1. No placeholder or decimal limit is
                    // set, so the numeric item's defaults apply.
                    editorItemsSC.Add(new DataFormNumericItem
                    {
                        Name = "Value1",
                        AllowNull = true,
                        Editor = "Numeric",
                        LabelText = "Hemoglobin A1C",

                        TextInputLayoutSettings = new TextInputLayoutSettings()
                        {
                            LeadingView = new Label() { Text = "\uE7B2", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                            LeadingViewPosition = ViewPosition.Inside,
                        },

                    });

                    // Next due date for the follow-up, bound to NextDue as in the test layout.
                    editorItemsSC.Add(new DataFormDateItem()
                    {
                        Name = "NextDue",
                        Editor = "Date",
                        LabelText = "Next Due",
                        TextInputLayoutSettings = new TextInputLayoutSettings()
                        {
                            LeadingView = new Label() { Text = "\uE794", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                            LeadingViewPosition = ViewPosition.Inside,
                        },

                    });

                    // Multiline comments entry bound to Notes.
                    editorItemsSC.Add(new DataFormTextItem()
                    {
                        Name = "Notes",
                        Editor = "Editor",
                        LabelText = "Comments",
                        TextInputLayoutSettings = new TextInputLayoutSettings()
                        {
                            LeadingView = new Label() { Text = "\uE794", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                            LeadingViewPosition = ViewPosition.Inside,
                        },

                    });

                    // Five items for sugar control.
                    return editorItemsSC;

                // Insurance details carry no reading date or time. All ten items are plain entries
                // except the birth date, and no red asterisk markers are added.
                case BindingModelType.Insurance:
                    ObservableCollection<DataFormItemBase> editorItemsInsurance = new ObservableCollection<DataFormItemBase>();

                    // Insurance type as free text rather than a list, so any string is stored.
                    editorItemsInsurance.Add(new DataFormTextItem()
                    {
                        Name = "InsuranceType",
                        Editor = "Text",
                        LabelText = "Insurance Type",
                        TextInputLayoutSettings = new TextInputLayoutSettings()
                        {
                            LeadingView = new Label() { Text = "\uE756", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                            LeadingViewPosition = ViewPosition.Inside,
                        },

                    });

                    // Insurer name, bound to InsuranceName and labelled just "Name".
                    editorItemsInsurance.Add(new DataFormTextItem()
                    {
                        Name = "InsuranceName",
                        Editor = "Text",
                        LabelText = "Name",
                        TextInputLayoutSettings = new TextInputLayoutSettings()
                        {
                            LeadingView = new Label() { Text = "\uE74E", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                            LeadingViewPosition = ViewPosition.Inside,
                        },
                    });

                    // Policy number as text, so leading zeros and letters are kept as typed.
                    editorItemsInsurance.Add(new DataFormTextItem()
                    {
                        Name = "PolicyNo",
                        Editor = "Text",
                        LabelText = "Policy No",
                        TextInputLayoutSettings = new TextInputLayoutSettings()
                        {
                            LeadingView = new Label() { Text = "\uE79C", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                            LeadingViewPosition = ViewPosition.Inside,
                        },

                    });

                    // Group number as text, kept like the policy number.
                    editorItemsInsurance.Add(new DataFormTextItem()
                    {
                        Name = "GroupNo",
                        Editor = "Text",
                        LabelText = "Group No",
                        TextInputLayoutSettings = new TextInputLayoutSettings()
                        {
                            LeadingView = new Label() { Text = "\uE7C8", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                            LeadingViewPosition = ViewPosition.Inside,
                        },

                    });

                    // Phone number as a text item, so formatting characters such as dashes are
                    // kept.
                    editorItemsInsurance.Add(new DataFormTextItem()
                    {
                        Name = "PhoneNo",
                        Editor = "Text",
                        LabelText = "Phone No",
                        TextInputLayoutSettings = new TextInputLayoutSettings()
                        {
                            LeadingView = new Label() { Text = "\uE7FB", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                            LeadingViewPosition = ViewPosition.Inside,
                        },

                    });
                    // Name of the policy subscriber.
                    editorItemsInsurance.Add(new DataFormTextItem()
                    {
                        Name = "SubscriberName",
                        Editor = "Text",
                        LabelText = "Subscriber Name",
                        TextInputLayoutSettings = new TextInputLayoutSettings()
                        {
                            LeadingView = new Label() { Text = "\uE7EC", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                            LeadingViewPosition = ViewPosition.Inside,
                        },

                    });

                    // Subscriber birth date, the only date editor in the insurance form.
                    editorItemsInsurance.Add(new DataFormDateItem()
                    {
                        Name = "DateOfBirth",
                        Editor = "Date",
                        LabelText = "Birth Date",
                        TextInputLayoutSettings = new TextInputLayoutSettings()
                        {
                            LeadingView = new Label() { Text = "\uE7C0", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                            LeadingViewPosition = ViewPosition.Inside,
                        },

                    });
                    // SSN as a text item.
                    editorItemsInsurance.Add(new DataFormTextItem()
                    {
                        Name = "SSN",
                        Editor = "Text",
                        LabelText = "SSN",
                        TextInputLayoutSettings = new TextInputLayoutSettings()
                        {
                            LeadingView = new Label() { Text = "\uE705", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                            LeadingViewPosition = ViewPosition.Inside,
                        },

                    });
                    // Relation to the patient as free text.
                    editorItemsInsurance.Add(new DataFormTextItem()
                    {
                        Name = "RelationWithPatient",
                        Editor = "Text",
                        LabelText = "Relation With Patient",
                        TextInputLayoutSettings = new TextInputLayoutSettings()
                        {
                            LeadingView = new Label() { Text = "\uE7DB", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                            LeadingViewPosition = ViewPosition.Inside,
                        },

                    });
                    // Extra text for a relation not covered above, labelled "If Other". Nothing
                    // here links its visibility to the previous field; both are always shown.
                    editorItemsInsurance.Add(new DataFormTextItem()
                    {
                        Name = "OtherRelation",
                        Editor = "Text",
                        LabelText = "If Other",
                        TextInputLayoutSettings = new TextInputLayoutSettings()
                        {
                            LeadingView = new Label() { Text = "\uE7BA", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                            LeadingViewPosition = ViewPosition.Inside,
                        },

                    });
                    // Ten items for insurance.
                    return editorItemsInsurance;
                // Cardiac risk takes two body measurements alongside the reading date and time.
                case BindingModelType.CardiacRisk:
                    // Collection for the cardiac risk layout.
                    ObservableCollection<DataFormItemBase> editorItemsCR = new ObservableCollection<DataFormItemBase>();

                    // Reading date for the measurements.
                    editorItemsCR.Add(new DataFormDateItem()
                    {
                        Name = "ReadingDate",
                        Editor = "Date",
                        LabelText = "Reading Date",
                        TextInputLayoutSettings = new TextInputLayoutSettings()
                        {
                            LeadingView = new Label() { Text = "\uE793", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                            LeadingViewPosition = ViewPosition.Inside,
                        },
                    });
                    // Reading time for the measurements.
                    editorItemsCR.Add(new DataFormTimeItem()
                    {
                        Name = "ReadingTime",
                        Editor = "Time",
                        LabelText = "Reading Time",
                        TextInputLayoutSettings = new TextInputLayoutSettings()
                        {
                            LeadingView = new Label() { Text = "\uE794", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                            LeadingViewPosition = ViewPosition.Inside,
                        },

                    });
                    // Waist measurement, bound to Value1, with an "inch" placeholder and the
                    // required-field asterisk. The unit is only placeholder text; the stored value
                    // is the bare number.
                    editorItemsCR.Add(new DataFormNumericItem
                    {
                        Name = "Value1",
                        AllowNull = true,
                        Editor = "Numeric",
                        LabelText = "Waist Circumference",
                        PlaceHolderText = "inch",
                        TextInputLayoutSettings = new TextInputLayoutSettings()
                        {
                            LeadingView = new Label() { Text = "\uE7B5", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                            LeadingViewPosition = ViewPosition.Inside,
                            TrailingViewPosition = ViewPosition.Inside,
                            TrailingView = new Label() { TextColor = Color.Red, Text = "*" },
                        },

                    });
                    // Hip measurement, bound to Value2, with the same "inch" placeholder, so both
                    // numbers are expected in the same unit.
                    editorItemsCR.Add(new DataFormNumericItem
                    {
                        Name = "Value2",
                        AllowNull = true,
                        Editor = "Numeric",
                        LabelText = "Hip Circumference",
                        PlaceHolderText = "inch",
                        TextInputLayoutSettings = new TextInputLayoutSettings()
                        {
                            LeadingView = new Label() { Text = "\uE7B5", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                            LeadingViewPosition = ViewPosition.Inside,
                            TrailingViewPosition = ViewPosition.Inside,
                            TrailingView = new Label() { TextColor = Color.Red, Text = "*" },
                        },

                    });
                    // Four items for cardiac risk.
                    return editorItemsCR;
                // These seven labels share one body and all return the test layout. That layout
                // picks its Findings list from the static type, not from the value switched on
                // here.
                case BindingModelType.EyeExam:
                case BindingModelType.FootExam:
                case BindingModelType.Mammography:
                case BindingModelType.Colonoscopy:
                case BindingModelType.PapSmear:
                case BindingModelType.Osteoporosis:
                case BindingModelType.ProstateScreening:
                    return GenerateTestForm();
                // Kidney disease records three urine lab values after the performed date and time.
                case BindingModelType.KidneyDisease:
                    ObservableCollection<DataFormItemBase> editorItemsKD = new ObservableCollection<DataFormItemBase>();

                    // Bound to ReadingDate, labelled "Performed On". Unlike sugar control, no
                    // asterisk is shown.
                    editorItemsKD.Add(new DataFormDateItem()
                    {
                        Name = "ReadingDate",
                        Editor = "Date",
                        LabelText = "Performed On",
                        TextInputLayoutSettings = new TextInputLayoutSettings()
                        {
                            LeadingView = new Label() { Text = "\uE793", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                            LeadingViewPosition = ViewPosition.Inside,
                        },
                    });
                    // Bound to ReadingTime, labelled "Performed Time".
                    editorItemsKD.Add(new DataFormTimeItem()
                    {
                        Name = "ReadingTime",
                        Editor = "Time",
                        LabelText = "Performed Time",
                        TextInputLayoutSettings = new TextInputLayoutSettings()
                        {
                            LeadingView = new Label() { Text = "\uE794", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                            LeadingViewPosition = ViewPosition.Inside,
                        },

                    });
                    // Microalbumin value in mcg/L, the only kidney field with the required-field
                    // asterisk.
                    editorItemsKD.Add(new DataFormNumericItem
                    {
                        Name = "MicroalbuminUrine",
                        AllowNull = true,
                        Editor = "Numeric",
                        LabelText = "Microalbumin Urine",
                        PlaceHolderText = "mcg/L",
                        TextInputLayoutSettings = new TextInputLayoutSettings()
                        {
                            LeadingView = new Label() { Text = "\uE74F", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                            LeadingViewPosition = ViewPosition.Inside,
                            TrailingViewPosition = ViewPosition.Inside,
                            TrailingView = new Label() { TextColor = Color.Red, Text = "*" },
                        },

                    });
                    // Creatinine value with an "mg/dL" placeholder. AllowNull appears after the
                    // label here, but property order inside an object initializer has no effect on
                    // the result.
                    editorItemsKD.Add(new DataFormNumericItem
                    {
                        Name = "UrineCreatinine",
                        Editor = "Numeric",
                        LabelText = "Urine Creatinine",
                        PlaceHolderText = "mg/dL",
                        AllowNull = true,
                        TextInputLayoutSettings = new TextInputLayoutSettings()
                        {
                            LeadingView = new Label() { Text = "\uE7B1", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                            LeadingViewPosition = ViewPosition.Inside,
                        },
                    });
                    // The ratio is entered by hand as its own value. Nothing in this form computes
                    // it from the two fields above.
                    editorItemsKD.Add(new DataFormNumericItem
                    {
                        Name = "MicroalbCreatRatio",
                        Editor = "Numeric",
                        LabelText = "Microalb CreatRatio",
                        AllowNull = true,
                        TextInputLayoutSettings = new TextInputLayoutSettings()
                        {
                            LeadingView = new Label() { Text = "\uE7B3", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                            LeadingViewPosition = ViewPosition.Inside,
                        },

                    });
                    // Five items for kidney disease.
                    return editorItemsKD;
                // Medication entries have no reading time. They pair dose with a unit, and add
                // timing and start date.
                case BindingModelType.Medication:
                    ObservableCollection<DataFormItemBase> editorItemsMedication = new ObservableCollection<DataFormItemBase>();

                    // Drug name is bound to DrugBrandName and marked with the asterisk.
                    editorItemsMedication.Add(new DataFormTextItem()
                    {
                        Name = "DrugBrandName",
                        Editor = "Text",
                        LabelText = "Drug Name",
                        TextInputLayoutSettings = new TextInputLayoutSettings()
                        {
                            LeadingView = new Label() { Text = "\uE757", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                            LeadingViewPosition = ViewPosition.Inside,
                            TrailingViewPosition = ViewPosition.Inside,
                            TrailingView = new Label() { TextColor = Color.Red, Text = "*" },
                        },
                    });
                    // Generic name, optional by marking.
                    editorItemsMedication.Add(new DataFormTextItem()
                    {
                        Name = "GenericName",
                        Editor = "Text",
                        LabelText = "Generic Name",
                        TextInputLayoutSettings = new TextInputLayoutSettings()
                        {
                            LeadingView = new Label() { Text = "\uE757", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                            LeadingViewPosition = ViewPosition.Inside,
                        },

                    });
                    // Dose as text, so values such as "1/2" can be typed. It shares the
                    // DoseDetails group name with the unit below, so the data form groups the two
                    // together.
                    editorItemsMedication.Add(new DataFormTextItem()
                    {
                        Name = "Dose",
                        Editor = "Text",
                        LabelText = "Dose",
                        GroupName = "DoseDetails",

                        TextInputLayoutSettings = new TextInputLayoutSettings()
                        {
                            LeadingView = new Label() { Text = "\uE737", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                            LeadingViewPosition = ViewPosition.Inside,
                        },

                    });
                    // Unit for the dose, in the same DoseDetails group.
                    // ReserveSpaceForAssistiveLabels is turned off only for this item, so it takes
                    // no extra space below the box for helper or error text.
                    editorItemsMedication.Add(new DataFormDropDownItem()
                    {
                        Name = "DoseUnit",
                        Editor = "DropDown",
                        LabelText = "Dose Unit",
                        GroupName = "DoseDetails",
                        ItemsSource = new List<string>()
                        {
                            "Tablet",
                            "mg",
                            "needle",
                            "unit",
                            "ml",
                            "teaspoon",
                            "drop",
                            "ounce",
                            "a small amount",
                            "liberally",
                            "capsule",
                            "teaspoon"
                        },
                        TextInputLayoutSettings = new TextInputLayoutSettings()
                        {
                            ReserveSpaceForAssistiveLabels = false,
                            LeadingView = new Label() { Text = "\uE71E", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                            LeadingViewPosition = ViewPosition.Inside,

                        },

                    });
                    // Dose frequency, bound to DoseTiming. The stored value is the exact phrase
                    // chosen, so later comparisons must match these strings character for
                    // character.
                    editorItemsMedication.Add(new DataFormDropDownItem()
                    {
                        Name = "DoseTiming",
                        Editor = "DropDown",
                        LabelText = "Timings",
                        ItemsSource = new List<string>()
                        {
                             "single dose",
                              "once a day",
                              "twice a day",
                              "three time a day",
                              "four time a day",
                              "five time a day",
                              "every morning",
                              "every night",
                              "at bed time",
                              "every other day",
                              "every three days",
                              "every two hours",
                              "every three hours",
                              "every four hours",
                              "every four hours while a wake",
                              "every six hours",
                              "every six hours to eight hours",
                              "every twelve hours",
                              "every 24 hours",
                              "every 48 hours",
                              "every 72 hours",
                              "every three to four hours",
                              "every three to four hours while awake",
                              "every four to six hours",
                              "every four to six hours while awake",
                              "every eight to twelve hours",
                              "once a week",
                              "twice a week",
                              "three times a week",
                              "once every two weeks"
                        },
                        TextInputLayoutSettings = new TextInputLayoutSettings()
                        {
                            LeadingView = new Label() { Text = "\uE794", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                            LeadingViewPosition = ViewPosition.Inside,
                        },

                    });

                    // Medication start date.
                    editorItemsMedication.Add(new DataFormDateItem()
                    {
                        Name = "StartDate",
                        Editor = "Date",
                        LabelText = "Start Date",
                        TextInputLayoutSettings = new TextInputLayoutSettings()
                        {
                            LeadingView = new Label() { Text = "\uE793", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                            LeadingViewPosition = ViewPosition.Inside,
                        },

                    });
                    // Six items for medication.
                    return editorItemsMedication;
                // A problem entry is an onset date plus a required description.
                case BindingModelType.Problem:

                    // Collection for the problem layout.
                    ObservableCollection<DataFormItemBase> editorItemsProblem = new ObservableCollection<DataFormItemBase>();

                    // Onset date bound to DateOfOnSet, with the asterisk marker.
                    editorItemsProblem.Add(new DataFormDateItem()
                    {
                        Name = "DateOfOnSet",
                        Editor = "Date",
                        LabelText = "Date Of OnSet",
                        TextInputLayoutSettings = new TextInputLayoutSettings()
                        {
                            LeadingView = new Label() { Text = "\uE793", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                            LeadingViewPosition = ViewPosition.Inside,
                            TrailingViewPosition = ViewPosition.Inside,
                            TrailingView = new Label() { TextColor = Color.Red, Text = "*" },
                        },

                    });
                    // Multiline description. ErrorMessageColor is red, so any validation message
                    // the data form shows for it appears in red.
                    editorItemsProblem.Add(new DataFormTextItem()
                    {
                        Name = "Description",
                        Editor = "MultilineText",
                        LabelText = "Description",
                        ErrorMessageColor = Color.Red,
                        TextInputLayoutSettings = new TextInputLayoutSettings()
                        {
                            LeadingView = new Label() { Text = "\uE705", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                            LeadingViewPosition = ViewPosition.Inside,
                            TrailingViewPosition = ViewPosition.Inside,
                            TrailingView = new Label() { TextColor = Color.Red, Text = "*" },
                        },


                    });
                    // Two items for a problem.
                    return editorItemsProblem;
                // Surgical history. Every one of its seven fields carries the red asterisk, and
                // each shows the same leading label text.
                case BindingModelType.SurgicalHx:
                    // Collection for the surgical history layout.
                    ObservableCollection<DataFormItemBase> editorItemsSS = new ObservableCollection<DataFormItemBase>();

                    // Multiline description of the procedure.
                    editorItemsSS.Add(new DataFormTextItem()
                    {
                        Name = "Description",
                        Editor = "MultilineText",
                        LabelText = "Description",
                        TextInputLayoutSettings = new TextInputLayoutSettings()
                        {
                            LeadingView = new Label() { Text = "\uE7B9", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                            LeadingViewPosition = ViewPosition.Inside,
                            TrailingViewPosition = ViewPosition.Inside,
                            TrailingView = new Label() { TextColor = Color.Red, Text = "*" },
                        },


                    });
                    // Surgeon name as single-line text.
                    editorItemsSS.Add(new DataFormTextItem()
                    {
                        Name = "Surgeon",
                        Editor = "Text",
                        LabelText = "Surgeon",
                        TextInputLayoutSettings = new TextInputLayoutSettings()
                        {
                            LeadingView = new Label() { Text = "\uE705", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                            LeadingViewPosition = ViewPosition.Inside,
                            TrailingViewPosition = ViewPosition.Inside,
                            TrailingView = new Label() { TextColor = Color.Red, Text = "*" },
                        },


                    });
                    // Facility name, with red error text like the problem description.
                    editorItemsSS.Add(new DataFormTextItem()
                    {
                        Name = "NameOfFacility",
                        Editor = "Text",
                        LabelText = "Name Of Facility",
                        ErrorMessageColor = Color.Red,
                        TextInputLayoutSettings = new TextInputLayoutSettings()
                        {
                            LeadingView = new Label() { Text = "\uE705", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                            LeadingViewPosition = ViewPosition.Inside,
                            TrailingViewPosition = ViewPosition.Inside,
                            TrailingView = new Label() { TextColor = Color.Red, Text = "*" },
                        },


                    });
                    // Multiline facility address.
                    editorItemsSS.Add(new DataFormTextItem()
                    {
                        Name = "Address",
                        Editor = "MultilineText",
                        LabelText = "Address",
                        TextInputLayoutSettings = new TextInputLayoutSettings()
                        {
                            LeadingView = new Label() { Text = "\uE705", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                            LeadingViewPosition = ViewPosition.Inside,
                            TrailingViewPosition = ViewPosition.Inside,
                            TrailingView = new Label() { TextColor = Color.Red, Text = "*" },
                        },


                    });
                    // Phone number as text, bound to PhoneNo like the insurance form.
                    editorItemsSS.Add(new DataFormTextItem()
                    {
                        Name = "PhoneNo",
                        Editor = "Text",
                        LabelText = "Phone No",
                        TextInputLayoutSettings = new TextInputLayoutSettings()
                        {
                            LeadingView = new Label() { Text = "\uE705", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                            LeadingViewPosition = ViewPosition.Inside,
                            TrailingViewPosition = ViewPosition.Inside,
                            TrailingView = new Label() { TextColor = Color.Red, Text = "*" },
                        },


                    });
                    // Fax number as text.
                    editorItemsSS.Add(new DataFormTextItem()
                    {
                        Name = "FaxNo",
                        Editor = "Text",
                        LabelText = "Fax No",
                        TextInputLayoutSettings = new TextInputLayoutSettings()
                        {
                            LeadingView = new Label() { Text = "\uE705", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                            LeadingViewPosition = ViewPosition.Inside,
                            TrailingViewPosition = ViewPosition.Inside,
                            TrailingView = new Label() { TextColor = Color.Red, Text = "*" },
                        },

                    });
                    // Multiline comments, bound to Comments rather than Notes as in the test
                    // forms.
                    editorItemsSS.Add(new DataFormTextItem()
                    {
                        Name = "Comments",
                        Editor = "MultilineText",
                        LabelText = "Comments",
                        TextInputLayoutSettings = new TextInputLayoutSettings()
                        {
                            LeadingView = new Label() { Text = "\uE705", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                            LeadingViewPosition = ViewPosition.Inside,
                            TrailingViewPosition = ViewPosition.Inside,
                            TrailingView = new Label() { TextColor = Color.Red, Text = "*" },
                        },


                    });
                    // Seven items for surgical history.
                    return editorItemsSS;
                // Allergy entries record an onset date, the allergy name and the reaction.
                case BindingModelType.Allergy:
                    ObservableCollection<DataFormItemBase> editorItemsAllergy = new ObservableCollection<DataFormItemBase>();

                    // Bound to OnsetDate, which is spelled differently from the DateOfOnSet
                    // property the problem form uses, even though both are labelled "Date Of
                    // OnSet".
                    editorItemsAllergy.Add(new DataFormDateItem()
                    {
                        Name = "OnsetDate",
                        Editor = "Date",
                        LabelText = "Date Of OnSet",
                        TextInputLayoutSettings = new TextInputLayoutSettings()
                        {
                            LeadingView = new Label() { Text = "\uE793", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                            LeadingViewPosition = ViewPosition.Inside,
                            TrailingViewPosition = ViewPosition.Inside,
                            TrailingView = new Label() { TextColor = Color.Red, Text = "*" },
                        },

                    });
                    // Allergy name as multiline text, bound to AllergyName, with red error text.
                    editorItemsAllergy.Add(new DataFormTextItem()
                    {
                        Name = "AllergyName",
                        Editor = "MultilineText",
                        LabelText = "Name",
                        ErrorMessageColor = Color.Red,
                        TextInputLayoutSettings = new TextInputLayoutSettings()
                        {
                            LeadingView = new Label() { Text = "\uE705", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                            LeadingViewPosition = ViewPosition.Inside,
                            TrailingViewPosition = ViewPosition.Inside,
                            TrailingView = new Label() { TextColor = Color.Red, Text = "*" },
                        },


                    });
                    // Reaction as multiline text, bound to AllergyReaction.
                    editorItemsAllergy.Add(new DataFormTextItem()
                    {
                        Name = "AllergyReaction",
                        Editor = "MultilineText",
                        LabelText = "Reaction",
                        ErrorMessageColor = Color.Red,
                        TextInputLayoutSettings = new TextInputLayoutSettings()
                        {
                            LeadingView = new Label() { Text = "\uE765", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                            LeadingViewPosition = ViewPosition.Inside,
                            TrailingViewPosition = ViewPosition.Inside,
                            TrailingView = new Label() { TextColor = Color.Red, Text = "*" },
                        },


                    });
                    // Three items for an allergy.
                    return editorItemsAllergy;

                // Family history: which relative, what condition, and the age of onset as a number
                // plus unit.
                case BindingModelType.FamilyHx:
                    ObservableCollection<DataFormItemBase> editorItemsFamily = new ObservableCollection<DataFormItemBase>();

                    // Fixed list of nine relations. The stored value is the chosen string, for
                    // example "First cousin".
                    editorItemsFamily.Add(new DataFormDropDownItem()
                    {
                        Name = "Relation",
                        Editor = "DropDown",
                        LabelText = "Relation",
                        ItemsSource = new List<string>() {
                         "Father",
                        "Mother",
                         "Brother",
                         "Sister",
                        "Children Male",
                         "Children Female",
                         "First cousin",
                         "First uncle",
                         "First aunt",
                            },
                        TextInputLayoutSettings = new TextInputLayoutSettings()
                        {
                            LeadingView = new Label() { Text = "\uE7BA", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                            LeadingViewPosition = ViewPosition.Inside,
                            TrailingViewPosition = ViewPosition.Inside,
                            TrailingView = new Label() { TextColor = Color.Red, Text = "*" },
                        },

                    });
                    // Condition text is bound to ICDDescription but labelled "Condition".
                    editorItemsFamily.Add(new DataFormTextItem()
                    {
                        Name = "ICDDescription",
                        Editor = "MultilineText",
                        LabelText = "Condition",
                        TextInputLayoutSettings = new TextInputLayoutSettings()
                        {
                            LeadingView = new Label() { Text = "\uE764", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                            LeadingViewPosition = ViewPosition.Inside,
                            TrailingViewPosition = ViewPosition.Inside,
                            TrailingView = new Label() { TextColor = Color.Red, Text = "*" },
                        },


                    });
                    // Age of onset allows one decimal digit, so 2.5 can be entered. The number
                    // only means something together with the unit chosen below. For example, 2.5
                    // with "years" gives two and a half years, and 6 with "months" gives six
                    // months. AllowNull keeps an empty box as null.
                    editorItemsFamily.Add(new DataFormNumericItem()
                    {
                        Name = "AgeOfOnSet",
                        AllowNull = true,
                        Editor = "Numeric",
                        MaximumNumberDecimalDigits = 1,
                        LabelText = "At age",
                        TextInputLayoutSettings = new TextInputLayoutSettings()
                        {
                            LeadingView = new Label() { Text = "\uE7BC", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                            LeadingViewPosition = ViewPosition.Inside,
                            TrailingViewPosition = ViewPosition.Inside,
                            TrailingView = new Label() { TextColor = Color.Red, Text = "*" },
                        },

                    });
                    // Unit for the onset age, stored separately in AgeOfOnSetUnits. The list runs
                    // from days to years.
                    editorItemsFamily.Add(new DataFormDropDownItem()
                    {
                        Name = "AgeOfOnSetUnits",
                        Editor = "DropDown",
                        LabelText = "Unit",

                        ItemsSource = new List<string>() {
                           "days",
                       "weeks",
                       "months",
                     "years",

                            },
                        TextInputLayoutSettings = new TextInputLayoutSettings()
                        {
                            LeadingView = new Label() { Text = "\uE7BD", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                            LeadingViewPosition = ViewPosition.Inside,
                            TrailingViewPosition = ViewPosition.Inside,
                            TrailingView = new Label() { TextColor = Color.Red, Text = "*" },
                        },

                    });
                    // Four items for family history.
                    return editorItemsFamily;
            }
            // Reached only when no case matched, for example a type with no form of its own.
            // Callers get null, not an empty collection.
            return null;
        }
        #endregion
        #region SpecialForms
        /// <summary>
        /// Smoking layout. Quantity and duration are each split into a number and a unit, and each
        /// pair shares a group name so the data form groups the two together.
        /// </summary>
        ObservableCollection<DataFormItemBase> GenerateSmokingStatusForm()
        {
            // Fresh collection per call.
            ObservableCollection<DataFormItemBase> editorItems = new ObservableCollection<DataFormItemBase>();
            // Three-way smoking status bound to SmokeStatus.
            editorItems.Add(new DataFormDropDownItem()
            {
                Name = "SmokeStatus",
                Editor = "DropDown",
                LabelText = "Status",
                ItemsSource = new List<string>() { "Never smoked", "Current smoker", "Past smoker", },
                TextInputLayoutSettings = new TextInputLayoutSettings()
                {
                    LeadingView = new Label() { Text = "\uE7DA", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                    LeadingViewPosition = ViewPosition.Inside,

                },
            });
            // Whole-number quantity in the SmokingQty group. A value of 1 only gains meaning with
            // the unit below, such as 1 with "pack(s)/day".
            editorItems.Add(new DataFormNumericItem()
            {
                Name = "Qty",
                MaximumNumberDecimalDigits = 0,
                Editor = "Numeric",
                AllowNull = true,
                LabelText = "Qty",
                GroupName = "SmokingQty",
                TextInputLayoutSettings = new TextInputLayoutSettings()
                {
                    LeadingView = new Label() { Text = "\uE7D8", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                    LeadingViewPosition = ViewPosition.Inside,
                },
            });
            // Quantity unit in the same SmokingQty group, chosen from packs or cigarettes per day.
            editorItems.Add(new DataFormDropDownItem()
            {
                Name = "QtyUnit",
                Editor = "DropDown",
                LabelText = "Units",
                GroupName = "SmokingQty",
                ItemsSource = new List<string>() { "pack(s)/day", "cigarette(s)/day", },
                TextInputLayoutSettings = new TextInputLayoutSettings()
                {
                    LeadingView = new Label() { Text = "\uE7D8", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                    LeadingViewPosition = ViewPosition.Inside,

                },
            });
            // Whole-number duration in the SmokingDuration group, for example 10.
            editorItems.Add(new DataFormNumericItem()
            {
                Name = "Duration",
                AllowNull = true,
                MaximumNumberDecimalDigits = 0,
                Editor = "Numeric",
                LabelText = "Duration",
                GroupName = "SmokingDuration",
                TextInputLayoutSettings = new TextInputLayoutSettings()
                {
                    LeadingView = new Label() { Text = "\uE7D8", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                    LeadingViewPosition = ViewPosition.Inside,
                },
            });
            // Duration unit in the same group. The smoking list offers days, so 10 with "years"
            // and 10 with "days" are both possible.
            editorItems.Add(new DataFormDropDownItem()
            {
                Name = "DurationUnit",
                Editor = "DropDown",
                LabelText = "Units",
                GroupName = "SmokingDuration",
                ItemsSource = new List<string>() { "years", "months", "days" },
                TextInputLayoutSettings = new TextInputLayoutSettings()
                {
                    LeadingView = new Label() { Text = "\uE7D8", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                    LeadingViewPosition = ViewPosition.Inside,

                },
            });
            // Free-text description, last in the form.
            editorItems.Add(new DataFormTextItem()
            {
                Name = "Description",
                Editor = "MultilineText",
                LabelText = "Description",
                TextInputLayoutSettings = new TextInputLayoutSettings()
                {
                    LeadingView = new Label() { Text = "\uE7D8", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                    LeadingViewPosition = ViewPosition.Inside,
                },


            });
            // Six items for smoking status.
            return editorItems;
        }
        /// <summary>
        /// Alcohol layout. Duration is split into a number and a unit as in the smoking layout, but
        /// no GroupName is set, so the pair is not grouped.
        /// </summary>
        ObservableCollection<DataFormItemBase> GenerateAlcoholStatusForm()
        {
            // Fresh collection per call.
            ObservableCollection<DataFormItemBase> editorItems = new ObservableCollection<DataFormItemBase>();
            // Three-way status bound to AlcoholStatus.
            editorItems.Add(new DataFormDropDownItem()
            {
                Name = "AlcoholStatus",
                Editor = "DropDown",
                LabelText = "Status",
                ItemsSource = new List<string>() { "Never consumed", "Current consumer", "Past consumer", },
                TextInputLayoutSettings = new TextInputLayoutSettings()
                {
                    LeadingView = new Label() { Text = "\uE7DA", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                    LeadingViewPosition = ViewPosition.Inside,
                },
            });
            // Drinking pattern bound to Usage, from four fixed choices.
            editorItems.Add(new DataFormDropDownItem()
            {
                Name = "Usage",
                Editor = "DropDown",
                LabelText = "Usage",
                ItemsSource = new List<string>() { "socially", "moderately", "heavily", "binge drinking", },
                TextInputLayoutSettings = new TextInputLayoutSettings()
                {
                    LeadingView = new Label() { Text = "\uE7DB", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                    LeadingViewPosition = ViewPosition.Inside,
                },
            });
            // Whole-number duration that pairs with the unit below.
            editorItems.Add(new DataFormNumericItem()
            {
                Name = "Duration",
                Editor = "Numeric",
                MaximumNumberDecimalDigits = 0,
                AllowNull = true,
                LabelText = "Duration",
                TextInputLayoutSettings = new TextInputLayoutSettings()
                {
                    LeadingView = new Label() { Text = "\uE793", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                    LeadingViewPosition = ViewPosition.Inside
                },
            });
            // Duration unit, with the same three choices as the smoking duration.
            editorItems.Add(new DataFormDropDownItem()
            {
                Name = "DurationUnit",
                Editor = "DropDown",
                LabelText = "Units",
                ItemsSource = new List<string>() { "years", "months", "days" },
                TextInputLayoutSettings = new TextInputLayoutSettings()
                {
                    LeadingView = new Label() { Text = "\uE7D8", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                    LeadingViewPosition = ViewPosition.Inside,
                },
            });
            // Free-text description.
            editorItems.Add(new DataFormTextItem()
            {
                Name = "Description",
                Editor = "MultilineText",
                LabelText = "Description",
                TextInputLayoutSettings = new TextInputLayoutSettings()
                {
                    LeadingView = new Label() { Text = "\uE7D8", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                    LeadingViewPosition = ViewPosition.Inside,
                },
            });
            // Five items for alcohol status.
            return editorItems;
        }

        /// <summary>
        /// Drug and substance layout: status, substance, quantity with a unit, route, duration with
        /// a unit, and a description, none of them grouped.
        /// </summary>
        ObservableCollection<DataFormItemBase> GenerateDrugSubstanceForm()
        {
            // Fresh collection per call.
            ObservableCollection<DataFormItemBase> editorItems = new ObservableCollection<DataFormItemBase>();
            // Three-way status bound to DrugStatus.
            editorItems.Add(new DataFormDropDownItem()
            {
                Name = "DrugStatus",
                Editor = "DropDown",
                LabelText = "Status",
                ItemsSource = new List<string>() { "Never used", "Current user", "Past user", },
                TextInputLayoutSettings = new TextInputLayoutSettings()
                {
                    LeadingView = new Label() { Text = "\uE76E", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                    LeadingViewPosition = ViewPosition.Inside,
                },
            });
            // The substance is picked from a fixed list of six, so a substance not listed cannot
            // be chosen here.
            editorItems.Add(new DataFormDropDownItem()
            {
                Name = "Substance",
                Editor = "DropDown",
                LabelText = "Substance",
                ItemsSource = new List<string>() { "heroin", "opium", "cocaine", "amphetamine", "methamphetamine", "ketamine", },
                TextInputLayoutSettings = new TextInputLayoutSettings()
                {
                    LeadingView = new Label() { Text = "\uE7DB", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                    LeadingViewPosition = ViewPosition.Inside,
                },
            });
            // Whole-number quantity, read together with the weight unit below.
            editorItems.Add(new DataFormNumericItem()
            {
                Name = "Qty",
                MaximumNumberDecimalDigits = 0,
                Editor = "Numeric",
                AllowNull = true,
                LabelText = "Qty",
                TextInputLayoutSettings = new TextInputLayoutSettings()
                {
                    LeadingView = new Label() { Text = "\uE793", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                    LeadingViewPosition = ViewPosition.Inside
                },
            });
            // Quantity unit chosen from weight units.
            editorItems.Add(new DataFormDropDownItem()
            {
                Name = "QtyUnit",
                Editor = "DropDown",
                LabelText = "Units",
                ItemsSource = new List<string>() { "grams", "kg", "lbs", "ounces", },
                TextInputLayoutSettings = new TextInputLayoutSettings()
                {
                    LeadingView = new Label() { Text = "\uE7D8", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                    LeadingViewPosition = ViewPosition.Inside
                },
            });
            // Route of use from three choices. The duration item that follows is added by a second
            // call on the same source line, after this one, so it still comes after Route in the
            // form.
            editorItems.Add(new DataFormDropDownItem()
            {
                Name = "Route",
                Editor = "DropDown",
                LabelText = "Route",
                ItemsSource = new List<string>() { "smoking", "intravenous", "snorting" },

                TextInputLayoutSettings = new TextInputLayoutSettings()
                {
                    LeadingView = new Label() { Text = "\uE7D8", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                    LeadingViewPosition = ViewPosition.Inside
                },
            }); editorItems.Add(new DataFormNumericItem()
            {
                Name = "Duration",
                MaximumNumberDecimalDigits = 0,
                Editor = "Numeric",
                AllowNull = true,
                LabelText = "Duration",

                TextInputLayoutSettings = new TextInputLayoutSettings()
                {
                    LeadingView = new Label() { Text = "\uE793", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                    LeadingViewPosition = ViewPosition.Inside
                },
            });
            // The duration unit list here offers weeks instead of days, unlike the smoking and
            // alcohol lists. A stored value of "weeks" can therefore only come from this form or
            // the exercise form.
            editorItems.Add(new DataFormDropDownItem()
            {
                Name = "DurationUnit",
                Editor = "DropDown",
                LabelText = "Units",
                ItemsSource = new List<string>() { "years", "months", "weeks" },
                TextInputLayoutSettings = new TextInputLayoutSettings()
                {
                    LeadingView = new Label() { Text = "\uE7D8", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                    LeadingViewPosition = ViewPosition.Inside
                },
            });
            // Free-text description.
            editorItems.Add(new DataFormTextItem()
            {
                Name = "Description",
                Editor = "MultilineText",
                LabelText = "Description",
                TextInputLayoutSettings = new TextInputLayoutSettings()
                {
                    LeadingView = new Label() { Text = "\uE7D8", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                    LeadingViewPosition = ViewPosition.Inside,
                },
            });
            // Eight items for drug and substance use.
            return editorItems;
        }
        /// <summary>
        /// Exercise layout. It holds two number-and-unit pairs: how long each session lasts, and a
        /// second count labelled days per week with its own unit list.
        /// </summary>
        ObservableCollection<DataFormItemBase> GenerateExcerciseForm()
        {
            // Fresh collection per call.
            ObservableCollection<DataFormItemBase> editorItems = new ObservableCollection<DataFormItemBase>();
            // Status bound to ExcerciseStatus, spelled as written. The bound object's property
            // must use the same spelling.
            editorItems.Add(new DataFormDropDownItem()
            {
                Name = "ExcerciseStatus",
                Editor = "DropDown",
                LabelText = "Status",
                ItemsSource = new List<string>() { "Never exercised", "Current exerciser", "Past exerciser" },
                TextInputLayoutSettings = new TextInputLayoutSettings()
                {
                    LeadingView = new Label() { Text = "\uE727", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                    LeadingViewPosition = ViewPosition.Inside,

                },
            });
            // Exercise type from a fixed list of twelve activities, bound to Type.
            editorItems.Add(new DataFormDropDownItem()
            {
                Name = "Type",
                Editor = "DropDown",
                LabelText = "Excercise Type",
                ItemsSource = new List<string>() {
                    "Gardening",
                    "Digging",
                    "Hoeing",
                    "Walking",
                    "Hiking",
                    "Jogging",
                    "Running",
                    "Swimming",
                    "Biking",
                    "Skatebording",
                    "Rollerblading",
                    "Jumping rope",
                },
                TextInputLayoutSettings = new TextInputLayoutSettings()
                {
                    LeadingView = new Label() { Text = "\uE7DB", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                    LeadingViewPosition = ViewPosition.Inside
                },
            });
            // Session length as a whole number, bound to DailyDuration. It pairs with DailyUnit,
            // for example 30 with "minutes".
            editorItems.Add(new DataFormNumericItem()
            {
                Name = "DailyDuration",
                Editor = "Numeric",
                AllowNull = true,
                LabelText = "Duration",
                MaximumNumberDecimalDigits = 0,

                TextInputLayoutSettings = new TextInputLayoutSettings()
                {
                    LeadingView = new Label() { Text = "\uE793", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                    LeadingViewPosition = ViewPosition.Inside
                },
            });
            // Unit for the session length, either hours or minutes.
            editorItems.Add(new DataFormDropDownItem()
            {
                Name = "DailyUnit",
                Editor = "DropDown",
                LabelText = "Units",
                ItemsSource = new List<string>() { "hours", "minutes" },
                TextInputLayoutSettings = new TextInputLayoutSettings()
                {
                    LeadingView = new Label() { Text = "\uE7D8", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                    LeadingViewPosition = ViewPosition.Inside
                },
            });
            // Bound to Duration but labelled "Day(s)/Week". It shares the Duration property name
            // with the other lifestyle forms, so the same bound property holds a different kind of
            // number here.
            editorItems.Add(new DataFormNumericItem()
            {
                Name = "Duration",
                Editor = "Numeric",
                MaximumNumberDecimalDigits = 0,
                AllowNull = true,
                LabelText = "Day(s)/Week",

                TextInputLayoutSettings = new TextInputLayoutSettings()
                {
                    LeadingView = new Label() { Text = "\uE793", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                    LeadingViewPosition = ViewPosition.Inside
                },
            });
            // Unit list for the Duration value, the same years, months and weeks list as the drug
            // form.
            editorItems.Add(new DataFormDropDownItem()
            {
                Name = "DurationUnit",
                Editor = "DropDown",
                LabelText = "Units",
                ItemsSource = new List<string>() { "years", "months", "weeks" },
                TextInputLayoutSettings = new TextInputLayoutSettings()
                {
                    LeadingView = new Label() { Text = "\uE7D8", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                    LeadingViewPosition = ViewPosition.Inside
                },
            });
            // Free-text description.
            editorItems.Add(new DataFormTextItem()
            {
                Name = "Description",
                Editor = "MultilineText",
                LabelText = "Description",
                TextInputLayoutSettings = new TextInputLayoutSettings()
                {
                    LeadingView = new Label() { Text = "\uE7D8", Style = (Style)Application.Current.Resources["DataEntryFormStyle"] },
                    LeadingViewPosition = ViewPosition.Inside,
                },
            });
            // Seven items for exercise status.
            return editorItems;
        }
        #endregion

    }
}
