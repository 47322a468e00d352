/*
 * Builds a one-line text about the latest reading for one biometric type and passes it to the
 * platform share sheet. ActiveBindingModelType chooses the type; the heading in each sentence
 * comes from the BiometricInfoAttribute on that enum value. Values are read from the VmObservation
 * binding context, except body weight, which comes from VMBodyWeightStatic. Activity, and any type
 * without a case, produce no text, so nothing is shared.
 */
using System;
using LUMISOFT.MyWellnessPortal.ViewModels;
using Prisalin.WellnessPortal.Extensions;
using static LUMISOFT.MyWellnessPortal.MyWellness;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Prisalin.WellnessPortal.Enums;
using Prisalin.WellnessPortal.MyModels;

namespace Prisalin.WellnessPortal.MyControls.Visual.GaugeButtons
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShareButton : ContentView
    {
        public ShareButton()
        {
            InitializeComponent();
        }

        public static BindableProperty ActiveBindingModelTypeProperty = BindableProperty.Create("ActiveBindingModelType", typeof(BindingModelType), typeof(ShareButton), null);

        public BindingModelType ActiveBindingModelType
        {
            get { return (BindingModelType)GetValue(ActiveBindingModelTypeProperty); }
            set { SetValue(ActiveBindingModelTypeProperty, value); }
        }

        async void Share_Clicked(object sender, EventArgs e)
        {
            // Any exception, such as a missing model or a failed share request, is caught and
            // dropped, so the click then ends without feedback.
            try
            {
                string readingStr = null;
                // If BindingContext is not a VmObservation this is null, and the later property
                // access throws into the empty catch.
                var activeModel = BindingContext as VmObservation;
                var attrDefenition = ActiveBindingModelType.GetAttribute<BiometricInfoAttribute>();

                switch (ActiveBindingModelType)
                {
                    case BindingModelType.BodyWeight:
                        // Body weight uses the static current value rather than the binding
                        // context, so it does not depend on activeModel.
                        readingStr = $"My current {attrDefenition.Heading} is {VMBodyWeightStatic.CurrentBodyWeight.Value1} {VMBodyWeightStatic.CurrentBodyWeight.Unit}";
                        break;

                    case BindingModelType.HeartRate:
                        readingStr = $"My current {attrDefenition.Heading} is {activeModel.CurrentHeartRate.Value1} {activeModel.CurrentHeartRate.Unit}";
                        break;

                    case BindingModelType.RespiratoryRate:
                        readingStr = $"My current {attrDefenition.Heading} is {activeModel.CurrentRespiratoryRate.Value1} {activeModel.CurrentRespiratoryRate.Unit}";
                        break;

                    case BindingModelType.BloodPressure:
                        // Blood pressure joins both values with a slash, e.g. Value1 120 and
                        // Value2 80 give "120/80" followed by the unit.
                        readingStr = $"My current {attrDefenition.Heading} is {activeModel.CurrentBloodPressure.Value1}/{activeModel.CurrentBloodPressure.Value2} {activeModel.CurrentBloodPressure.Unit}";
                        break;

                    case BindingModelType.Temperature:
                        readingStr = $"My current {attrDefenition.Heading} is {activeModel.CurrentTemperature.Value1} {activeModel.CurrentTemperature.Unit}";
                        break;

                    case BindingModelType.BloodGlucose:
                        readingStr = $"My current {attrDefenition.Heading} is {activeModel.CurrentBloodGlucose.Value1}  {activeModel.CurrentBloodGlucose.Unit}";
                        break;

                    case BindingModelType.SugarControl:
                        readingStr = $"My current {attrDefenition.Heading} is {activeModel.CurrentHemoglobin.Value1}  {activeModel.CurrentHemoglobin.Unit}";

                        break;

                    case BindingModelType.CardiacRisk:
                        readingStr = $"My current {attrDefenition.Heading} is {activeModel.CurrentCardiacRisk.Value1}  {activeModel.CurrentCardiacRisk.Unit}";
                        break;

                    case BindingModelType.DiabeticRisk:
                        // Diabetic risk shares the statement text instead of a numeric value and
                        // unit.
                        readingStr = $"My current {attrDefenition.Heading} is  {activeModel.CurrentDiabeticRisk.Statement}";
                        break;

                    case BindingModelType.EyeExam:
                        // Eye and foot exams put the findings on a new line after the value.
                        readingStr = $"My current {attrDefenition.Heading} is {activeModel.CurrentEyeExam.Value1} \nFindings :  {activeModel.CurrentEyeExam.Findings}";
                        break;

                    case BindingModelType.FootExam:
                        readingStr = $"My current {attrDefenition.Heading} is {activeModel.CurrentFootExam.Value1} \nFindings : {activeModel.CurrentFootExam.Findings}";
                        break;

                    // Activity leaves readingStr null, which skips the share below.
                    case BindingModelType.Activity:
                        break;
                }

                if (readingStr != null)
                {
                    // The same sentence is used both as the shared text and as the share sheet
                    // title.
                    await Xamarin.Essentials.Share.RequestAsync(new Xamarin.Essentials.ShareTextRequest
                    {
                        Text = readingStr,
                        Title = readingStr
                    });
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
