/*
 * Turns weight, height, gender, date of birth and a mode into BMI, weight-status text, BMR, BSA
 * and advice, and separately turns two circumferences into a ratio with a risk label.
 * CalculateVitals parses the unit strings into WeightUnit and HeightUnit, converts values through
 * UnitConverter, and formats each figure as a string on a Results before ProcessTreatments picks
 * advice from the status text. The instance keeps its unit properties, Age and intermediate
 * heights between calls, so an unrecognised unit string on one call reuses an earlier call's unit.
 */
using System;

namespace LUMISOFT.VitalCalculater
{
    public class VitalCalculationManager
    {
        /// <summary>
        /// Returns the plain year difference between now and dob, ignoring month and day. When the
        /// birth year is not earlier than the current one, it returns the month number reached by
        /// stepping back dob's month count from now: current month 5 and birth month 2 give 3,
        /// while birth month 5 gives 12. The result is therefore always at least 1. dob must have a
        /// value.
        /// </summary>
        public static double GetOnlyAge(DateTime? dob)
        {
            var age = (double)0;
            if (DateTime.Now.Year > dob.Value.Year)
            {
                age = DateTime.Now.AddYears(dob.Value.Year * -1).Year;
            }
            if (age <= 0)
            {
                return DateTime.Now.AddMonths(dob.Value.Month * -1).Month;
            }
            return age;
        }
        /// <summary>
        /// Scratch height shared by BMR and BSA: inches for BMR and the pound-based BSA, but
        /// centimetres in the kilogram BSA branch.
        /// </summary>
        public double HeightinInch { get; set; }
        /// <summary>
        /// Metres when weight is in kilograms, inches otherwise.
        /// </summary>
        public double BMIHeight { get; set; }

        /// <summary>
        /// Both unit properties default to Lbs, the enum's zero value.
        /// </summary>
        public Units WeightUnit { get; set; }
        public Units HeightUnit { get; set; }

        public double Age { get; set; }

        /// <summary>
        /// Returns null when weightUnit is null; heightUnit must not be null. Weight is overwritten
        /// with pounds partway through, so later steps treat it as pounds.
        /// </summary>
        public Results CalculateVitals(string weightUnit, double Weight, string heightUnit, double Height, string _Gender, ApplicationMode Mode, DateTime ? DOB)
        {
            if (weightUnit == null)
                return null;
            _Gender = _Gender?.ToLower();
            var result = new Results();
            Age = GetOnlyAge(DOB);
            if (Age < 0)
                return result;
            // On a fresh instance HeightUnit is Lbs (0), so the calculation runs; once a height
            // unit has been recognised, a later call with a null gender skips everything and
            // returns an empty Results.
            if (HeightUnit == 0 || _Gender != null)
            {
                // Substring tests run in order, so "lbs" gives Lbs and "kg" gives Kg, but any
                // string containing "l", such as "kilo", becomes Lbs; a string matching neither
                // keeps the previous WeightUnit.
                if (weightUnit.ToLower().Contains("l"))
                    WeightUnit = Units.Lbs;
                else if (weightUnit.ToLower().Contains("k"))
                    WeightUnit = Units.Kg;

                // "inch" contains both "i" and "c", so "i" is tested first. No string sets
                // Units.me, and an unmatched string keeps the previous HeightUnit, for which
                // UnitConverter returns a height of 0.
                if (heightUnit.ToLower().Contains("f"))
                    HeightUnit = Units.ft;
                else if (heightUnit.ToLower().Contains("i"))
                    HeightUnit = Units.inch;
                else if (heightUnit.ToLower().Contains("c"))
                    HeightUnit = Units.cm;

                // For example, 70 kg at 175 cm gives 1.75 m and 70 / 3.0625 = 22.86.
                if (WeightUnit == Units.Kg)
                {
                    if (HeightUnit != Units.me)
                        BMIHeight = UnitConverter(HeightUnit, Units.me, Height);
                    else
                        BMIHeight = Height;
                    result.BMI = string.Format("{0}", Math.Round((Weight / (BMIHeight * BMIHeight)), 2).ToString());
                } 
                else
                {
                    if (HeightUnit != Units.inch)
                        BMIHeight = UnitConverter(HeightUnit, Units.inch, Height);
                    else
                        BMIHeight = Height;
                    // The 703 factor puts lb/in² on the kg/m² scale: 154 lb at 69 in gives 154 /
                    // 4761 × 703 ≈ 22.74.
                    result.BMI = (Math.Round(Weight / (BMIHeight * BMIHeight) * 703, 2).ToString());
                }
                // Parsing the rounded text back means the bands compare the same value that is
                // displayed.
                var BMINumber = double.Parse(result.BMI);
                // 20–25 inclusive is normal, above 25 up to 30 overweight, below 20 underweight;
                // 30 itself falls in overweight, so only values above 30 reach obese, as does an
                // infinite BMI.
                if ((BMINumber >= 20 & BMINumber <= 25))
                {
                    if (Mode == ApplicationMode.MWP)
                        result.WeightStatus = "I have normal weight";
                    else
                        result.WeightStatus = "Patient have Normal weight";
                }
                else if ((BMINumber > 25 & BMINumber <= 30))
                    result.WeightStatus = SetApplicationModeSettings(Mode, "Overweight");
                else if ((BMINumber < 20))
                    result.WeightStatus = SetApplicationModeSettings(Mode, "Underweight");
                else if ((BMINumber >= 30))
                    result.WeightStatus = SetApplicationModeSettings(Mode, "Obese");

                // The kg/m² suffix is applied in both branches because the imperial result is
                // already on that scale.
                result.BMI = string.Format("{0} Kg/m²", result.BMI);
                if (HeightUnit != Units.inch)
                    HeightinInch = UnitConverter(HeightUnit, Units.inch, Height);
                else
                    HeightinInch = Height;
                // Only a Kg weight is converted; from here on Weight holds pounds rounded to 2
                // places, for example 70 kg becomes 154.32.
                if (WeightUnit != 0)
                    Weight = Math.Round(UnitConverter(WeightUnit, Units.Lbs, Weight), 2);
                // Imperial Harris–Benedict coefficients in pounds, inches and years; gender text
                // not starting with "f" or "m" leaves BMR null. Example: male, 154 lb, 69 in, Age
                // 30 gives 66 + 959.42 + 876.3 − 204 = 1697.7.
                if (_Gender != null && _Gender.ToLower().StartsWith("f"))
                    result.BMR = (string.Format("{0}", Math.Round(655 + ((4.35 * Weight) + (4.7 * HeightinInch) - (4.7 * Age)), 1).ToString()));
                else if (_Gender != null && _Gender.ToLower().StartsWith("m"))
                    result.BMR = (string.Format("{0}", Math.Round(66 + ((6.23 * Weight) + (12.7 * HeightinInch) - (6.8 * Age)), 1).ToString()));


                // Pounds and inches use the divisor 3131; otherwise kilograms and centimetres use
                // 3600, both under a square root.
                if (WeightUnit == Units.Lbs)
                {
                    if (HeightUnit != Units.inch)
                        HeightinInch = UnitConverter(HeightUnit, Units.inch, Height);
                    else
                        HeightinInch = Height;
                    result.BSA = string.Format("{0} m²", Math.Round((Math.Sqrt((Weight * HeightinInch) / 3131)), 1));
                }
                else
                {
                    // Here HeightinInch holds centimetres, and Weight is converted back to
                    // kilograms: 70 kg at 175 cm gives √(70.0 × 175 / 3600) ≈ 1.8 m².
                    if (HeightUnit != Units.cm)
                        HeightinInch = UnitConverter(HeightUnit, Units.cm, Height);
                    else
                        HeightinInch = Height;
                    result.BSA = string.Format("{0} m²", (Math.Round((Math.Sqrt((UnitConverter(Units.Lbs, Units.Kg, Weight) * HeightinInch) / 3600)), 1)));
                }

                // A zero converted height makes the BMI division infinite; text containing
                // "Infinity" is shown as "Not valid".
                if (result.BMI.Contains("Infinity"))
                    result.BMI = "Not valid";

                if (result.BSA.Contains("Infinity"))
                    result.BSA = "Not valid";

                ProcessTreatments(result);

                return result;
            }
            return result;
        }


        /// <summary>
        /// parsedHC is filled from WC and parsedWC from HC, so the ratio computed is WC / HC.
        /// Returns null when either value is null or not positive; HCUnit must not be null.
        /// </summary>
        public Results CalculateWHR(decimal? WC,string HCUnit, decimal? HC)
        {
            var parsedHC = (double)WC.GetValueOrDefault();
            var parsedWC = (double)HC.GetValueOrDefault();
            var result = new Results();
            // Scaling both values by the same factor leaves the ratio unchanged.
            if (HCUnit.Contains("cm"))
            {
                parsedWC = UnitConverter(Units.cm, Units.inch, parsedWC);
                parsedHC = UnitConverter(Units.cm, Units.inch, parsedHC);
            }
            if (WC > 0 && HC > 0)
            {
                // Rounding to one decimal happens before banding, so only exactly 1.0 is Moderate
                // Risk: WC 34 and HC 36 give 0.944, rounded to 0.9 for Low Risk; WC 38 and HC 36
                // give 1.056, rounded to 1.1 for High Risk.
                result.WHR = Math.Round((parsedHC / parsedWC), 1).ToString();
                var whrvalue = double.Parse(result.WHR);
                
                if (whrvalue <= 0.95)
                {
                    result.WHRStatement = ("Low Risk");
                }
                else if (whrvalue > 0.95 && whrvalue <= 1)
                {
                    result.WHRStatement = ("Moderate Risk");
                }
                else if (whrvalue > 1)
                {
                    result.WHRStatement = ("High Risk");
                }
                return result;
            }
            return null;
        }

        /// <summary>
        /// Matches on the capitalised band word, which every mode's wording contains; normal weight
        /// or a null status adds nothing.
        /// </summary>
        private static void ProcessTreatments(Results result)
        {
            if (result.WeightStatus == null)
                return;

            if (result.WeightStatus.Contains("Overweight"))
            {
                result.Treatments.Add(new TreatmentStatement() { HeadingName = "Eliminate Red Meat", Description = "If foods like burgers are basic to your current diet, cutting out red meat can go a long way in helping you make healthier meal choices. Build your meals around fish or poultry." });
                result.Treatments.Add(new TreatmentStatement() { HeadingName = "Cut out fried foods", Description = "Grill, bake, roast, broil or boil your food. This also means doing without French Fries and snack foods like Potato Strings, Chips." });
                result.Treatments.Add(new TreatmentStatement() { HeadingName = "Start with a soup or a salad", Description = "By starting dinner with a soup or salad, you will curb your hunger, which will in turn help you keep portion sizes in check and prevent you from overeating." });
                result.Treatments.Add(new TreatmentStatement() { HeadingName = "Stop Cola consumption", Description = "For every 20 ounces of Coca-Cola you drink, you're consuming 250 calories. If you're trying to consume around 1500 calories a day in order to lose weight, you can blow your entire calorie budget on soda!" });
                result.Treatments.Add(new TreatmentStatement() { HeadingName = "Drink water", Description = "Reach for the goal of eight glasses a day. Even if you don't drink eight, you're drinking more than usual." });
            }
            else if (result.WeightStatus.Contains("Underweight"))
            {
                result.Treatments.Add(new TreatmentStatement() { HeadingName = "Drink water", Description = string.Format ("Drink 6-8 glasses of distilled water a day.\nEat frequent but small meals.\nEat lots of raw fruits and vegetables (green leafy vegetables are great\nDo not drink coffee, alcohol, soda pop,...\nDo not eat processed foods; white sugar, white flower,...\nAvoid red meat and animal fats.\nReduce intake of dairy products.\nDo not smoke and avoid second hand smoke.") });
            }
            else if (result.WeightStatus.Contains("Obese"))
            {
                result.Treatments.Add(new TreatmentStatement() { HeadingName = "Instructions", Description = "Slow and steady weight loss of no more than 1-2 pounds per week is the safest way to lose weight. Too rapid weight loss can cause you to lose muscle rather than fat. It also increases your chances of developing other problems, such as gallstones and nutrient deficiencies. Making long-term changes in your eating and physical activity habits is the only way to lose weight and keep it off! Whether you are trying to lose weight or maintain your weight, you must improve your eating habits. Eat a variety of foods, especially pasta, rice, wholemeal bread, and other whole-grain foods. Reduce your fat-intake. You should also eat lots of fruits and vegetables. Making physical activity a part of your daily life is an important way to help control your weight. Try to do at least 30 minutes of physical activity a day on most days of the week. The activity does not have to be done all at once. It can be done in stages: 10 minutes here, 20 minutes there, providing it adds up to 30 minutes a day." });
                result.Treatments.Add(new TreatmentStatement() { HeadingName = "Lifestyle Changes", Description = "Focusing on balancing energy IN (calories from food and drinks) with energy OUT (physical activity) Following a healthy eating plan Learning how to adopt healthy lifestyle habits" });
                result.Treatments.Add(new TreatmentStatement() { HeadingName = "Healthy Eating Plan", Description = "A healthy eating plan gives your body the nutrients it needs every day. It has enough calories for good health, but not so many that you gain weight.\nA healthy eating plan is low in saturated fat, trans fat, cholesterol, sodium (salt), and added sugar. Following a healthy eating plan will lower your risk for heart disease and other conditions.\n Healthy foods include:\nFat-free and low-fat dairy products, such as low-fat yogurt, cheese, and milk.\nProtein foods, such as lean meat, fish, poultry without skin, beans, and peas.\nWhole-grain foods, such as whole-wheat bread, oatmeal, and brown rice. Other grain foods include pasta, cereal, bagels, bread, tortillas, couscous, and crackers.\nFruits, which can be fresh, canned, frozen, or dried.\nVegetables, which can be fresh, canned (without salt), frozen, or dried.\nCanola and olive oils, and soft margarines made from these oils, are heart healthy. However, you should use them in small amounts because they're high in calories.\nYou also can include unsalted nuts, like walnuts and almonds, in your diet as long as you limit the amount you eat (nuts also are high in calories)." });
            }
        }

        private string SetApplicationModeSettings(ApplicationMode Mode, string Param)
        {
            if (Mode == ApplicationMode.EMR)
                return string.Format("Patient is {0}", Param);
            else
                return string.Format("I am {0}", Param);
        }

        /// <summary>
        /// Handles ten fixed pairs: Kg to Lbs and back, ft to inch, metres or centimetres, cm to
        /// metres or inches, inch to metres or centimetres, and metres to inches. Any other pair,
        /// including a unit to itself, returns 0, which is why callers skip conversion when the
        /// units already match.
        /// </summary>
        public double UnitConverter(Units Source, Units Target, double value)
        {
            var result = (double)0;
            if (Source == Units.Kg)
            {
                if (Target == Units.Lbs)
                    result = value * 2.2046;
            }
            if (Source == Units.Lbs)
            {
                if (Target == Units.Kg)
                    result = value / 2.2046;
            }
            if (Source == Units.ft)
            {
                // Example: 5.75 ft gives 69 in, 1.75 m or 175.26 cm.
                if (Target == Units.inch)
                    result = value * 12;
                else if (Target == Units.me)
                    result = value / 3.2808;
                else if (Target == Units.cm)
                    result = value / 0.032808;
            }
            else if (Source == Units.cm)
            {
                // cm is matched in both chains, here for metres and again below for inches.
                if (Target == Units.me)
                    result = value / 100;
            }
            if (Source == Units.inch)
            {
                if (Target == Units.me)
                    result = value / 39.37;
                else if (Target == Units.cm)
                    result = value / 0.3937;
            }
            else if (Source == Units.me)
            {
                if (Target == Units.inch)
                    result = value * 39.37;
            }
            else if (Source == Units.cm)
            {
                if (Target == Units.inch)
                    result = value * 0.3937;
            }
            Source = Target;
            return result;
        }

    }
}

/// <summary>
/// EMR selects third-person status wording and MWP first-person.
/// </summary>
public enum ApplicationMode
{
    EMR = 0,
    MWP = 1,
}
/// <summary>
/// Lbs is the zero value, so HeightUnit == 0 and WeightUnit != 0 in CalculateVitals test against
/// Lbs.
/// </summary>
public enum Units
{
    //Weight
    Lbs,
    Kg,

    //Height
    ft,
    inch,
    cm,
    me,
}
