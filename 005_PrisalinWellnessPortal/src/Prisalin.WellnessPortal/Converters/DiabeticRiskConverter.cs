/*
 * Scores type 2 diabetes risk from a DiabeticRisk questionnaire, the static weight status and the
 * selected patient's age. It stores the score and a matching sentence on the input object and
 * returns the sentence. The value must be a DiabeticRisk or null, and SelectedPatient.DOB must
 * have a value or .Value throws.
 */
using System;
using System.Globalization;
using LUMISOFT.MyWellnessPortal.Model;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.Converters
{
    class DiabeticRiskConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var diabetesRisk = (DiabeticRisk)value;
            if (diabetesRisk == null)
            {
                return null;
            }

            // One point each for an affected sibling, high blood pressure, not being physically
            // active, and gestational diabetes.
            var r = 0;
            if (diabetesRisk.SisterBrotherDiabetes == true)
                r = 1;
            if (diabetesRisk.BloodPressure == true)
                r = r + 1;
            if (diabetesRisk.PhysicallyActive == false)
                r = r + 1;
            if (diabetesRisk.GestationalDiabetese == true)
                r = r + 1;

            // Weight adds 1 for "Overweight" and 2 for "Obese". It adds nothing for "Underweight",
            // null, "N/A" or any other text.
            if (LUMISOFT.MyWellnessPortal.MyWellness.VMBodyWeightStatic.WeightStatus != null && LUMISOFT.MyWellnessPortal.MyWellness.VMBodyWeightStatic.WeightStatus != "N/A")
            {
                if (LUMISOFT.MyWellnessPortal.MyWellness.VMBodyWeightStatic.WeightStatus == "Overweight")
                    r = r + 1;
                else if (LUMISOFT.MyWellnessPortal.MyWellness.VMBodyWeightStatic.WeightStatus == "Underweight")
                    r = r + 0;
                else if (LUMISOFT.MyWellnessPortal.MyWellness.VMBodyWeightStatic.WeightStatus == "Obese") 
                    r = r + 2;
            }
            
            var age= LUMISOFT.MyWellnessPortal.MyWellness.Age(LUMISOFT.MyWellnessPortal.MyWellness.VMPatientStatic.SelectedPatient.DOB.Value);
            // An age over 40 and under 50 adds 1, 50 up to under 60 adds 2, and 60 and up adds 3.
            // An age of exactly 40 adds nothing.
            if(age > 40 && age < 50)
                r = r + 1;
            else if (age >= 50 && age < 60)
                r = r + 2;
            else if(age >= 60)
                r = r + 3;

            // The bands are 5 and up, exactly 4, 1 to 3, and 0. For example, Obese (2) plus age 55
            // (2) plus high blood pressure (1) gives 5, which selects the increased-risk sentence.
            if (r >= 5)
                diabetesRisk.Statement = "You are at increased risk for having type 2 diabetes. However, only your doctor can tell for sure if you have type 2 diabetes or prediabetes";
            else if (r == 4)
                diabetesRisk.Statement = "You are not at increased risk for having type 2 diabetes. However, only your doctor can tell for sure if you do have type diabetes or prediabetes";
            else if (r > 0 && r <= 3)
                diabetesRisk.Statement = "Right now your risk for having type 2 Diabetes is low. However, only your doctor can tell for sure if you do have type diabetes or prediabetes";
            else
                diabetesRisk.Statement = "Right now you have no risk for having type 2 Diabetes. However, only your doctor can tell for sure if you do have type diabetes or prediabetes";

            diabetesRisk.DiabeticRiskScore = r;
            return diabetesRisk.Statement;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
