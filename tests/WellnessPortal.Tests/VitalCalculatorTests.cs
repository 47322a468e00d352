using System;
using LUMISOFT.VitalCalculater;
using Xunit;

namespace WellnessPortal.Tests
{
    // Weight, height, units, gender and date of birth become BMI, BSA, BMR and a weight status.
    public class VitalCalculatorTests
    {
        [Fact]
        public void CalculateVitals_MetricAndImperialInputs_GiveHandWorkedValues()
        {
            // 70 kg, 175 cm, male, 40 years: BMI 70/1.75² = 22.86; weight in lbs 154.32, height 68.8975 in,
            // BMR 66 + 6.23·154.32 + 12.7·68.8975 − 6.8·40 = 1630.4; BSA √(69.999·175/3600) = 1.8.
            var metric = new VitalCalculationManager().CalculateVitals("Kg", 70, "cm", 175, "Male", ApplicationMode.MWP, DateTime.Now.AddYears(-40));
            // double.ToString uses the current culture, so the expected text matches whatever
            // decimal separator the runner has.
            Assert.Equal(22.86.ToString() + " Kg/m²", metric.BMI);
            Assert.Equal("I have normal weight", metric.WeightStatus);
            Assert.Equal(1630.4.ToString(), metric.BMR);
            Assert.Equal(1.8.ToString() + " m²", metric.BSA);

            // 180 lbs, 6 ft (72 in), female, 30 years: BMI 180/72²·703 = 24.41; BMR 655 + 4.35·180 + 4.7·72 − 4.7·30 = 1635.4;
            // BSA √(180·72/3131) = 2.03 → 2.0.
            var imperial = new VitalCalculationManager().CalculateVitals("lbs", 180, "ft", 6, "Female", ApplicationMode.EMR, DateTime.Now.AddYears(-30));
            Assert.Equal(24.41.ToString() + " Kg/m²", imperial.BMI);
            Assert.Equal("Patient have Normal weight", imperial.WeightStatus);
            Assert.Equal(1635.4.ToString(), imperial.BMR);
            // The rounded BSA of 2.0 formats as "2", which is why this literal is written out.
            Assert.Equal("2 m²", imperial.BSA);
        }

        [Fact]
        public void CalculateVitals_WithoutWeightUnit_GivesNull()
        {
            // Without a weight unit there is no result at all, rather than a result in some
            // default unit.
            Assert.Null(new VitalCalculationManager().CalculateVitals(null, 70, "cm", 175, "Male", ApplicationMode.MWP, DateTime.Now.AddYears(-40)));
        }
    }
}
