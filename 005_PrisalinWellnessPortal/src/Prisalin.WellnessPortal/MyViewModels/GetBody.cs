/*
 * Derives body-weight figures for display from shared app state: the weight readings in
 * MyWellness.VmObservationStatic.BodyWeight and the patient in
 * MyWellness.VMPatientStatic.SelectedPatient. OnUpdateBodyWeight is the entry point; it picks
 * which of two view modes is shown, computes the change between the two latest readings, then
 * calls ProcessOtherBodySegments. That method sets the ideal weight from height and gender. Once
 * CurrentBodyWeight holds a value, it also asks VitalCalculationManager for BMI, BSA and BMR and
 * scales BMR into five daily calorie strings. Each result is a bindable property that raises a
 * change notification on every set.
 */
using System;
using System.Linq;
using LUMISOFT.MyWellnessPortal;
using Xamarin.Forms;
using LUMISOFT.MyWellnessPortal.Model;
using LUMISOFT.VitalCalculater;

namespace Prisalin.WellnessPortal.MyViewModels
{
    public class VMBodyWeight : BindableObject
    {
        private string _WeightDiffrerenceValue;
        private string _BMI;
        private string _BSA;
        private double _IdealBodyWeight;
        private PatientObservation _CurrentBodyWeight;
        private string _HFTValue;
        private string _VAValue;
        private string _MAValue;
        private string _LNEValue;
        private string _LAV;
        private bool _OnlyIdealBodyWeight;
        private bool _AllBodyWeight;
        private string _BMR;
        private decimal _BMIValue;
        private string _WeightDifference;
        private decimal _BSAValue;

       
        /// <summary>
        /// Compares the newest reading with the one before it and fills WeightDifference (direction
        /// and earlier date) and WeightDiffrerenceValue (amount and unit).
        /// </summary>
        private void CalculateWeightDifference()
        {
            // Needs at least two readings; with zero or one it returns and leaves both difference
            // texts as they were.
            if (MyWellness.VmObservationStatic.BodyWeight.Count <= 1)
                return;
            // Sorting by ReadingDate descending puts the latest reading at index 0.
            var RecentBodyWeight1 = MyWellness.VmObservationStatic.BodyWeight.OrderByDescending(en => en.ReadingDate).FirstOrDefault();

            decimal PreviousBodyWeight1;
            DateTime PreviousDate;
            string PreviousUnit;
            // Index 1 of the same descending order is the second-latest reading; casting its
            // nullable Value1 to decimal throws when it holds no value.
            PreviousBodyWeight1 =(decimal) MyWellness.VmObservationStatic.BodyWeight.OrderByDescending(en => en.ReadingDate).ToList()[1].Value1;
            PreviousDate = MyWellness.VmObservationStatic.BodyWeight.OrderByDescending(en => en.ReadingDate).ToList()[1].ReadingDate;
            PreviousUnit = MyWellness.VmObservationStatic.BodyWeight.OrderByDescending(en => en.ReadingDate).ToList()[1].Unit;

            // Example: latest 180.25 and previous 184 give 180.25 - 184 = -3.75, rounded to two
            // places.
            decimal BodyWeightDiff = Math.Round((decimal)RecentBodyWeight1.Value1 - PreviousBodyWeight1, 2);
            // Only a positive difference counts as a gain, so a difference of exactly 0 is
            // reported with the "lost" wording.
            if (BodyWeightDiff > 0)
            {
                WeightDifference = "I gained since " + string.Format("{0:MMM dd,yyyy}", PreviousDate);
            }
            else
            {
                WeightDifference = "I lost since " + string.Format("{0:MMM dd,yyyy}", PreviousDate);
            }

            

            // Math.Abs drops the sign, because the direction is already in WeightDifference; the
            // unit comes from the earlier reading, so -3.75 with unit "lbs" shows "3.75 lbs".
            WeightDiffrerenceValue = Math.Abs(BodyWeightDiff).ToString() + " " + PreviousUnit;
        }

        /// <summary>
        /// Call after the reading list or the selected patient changes; it refreshes every derived
        /// property in this class.
        /// </summary>
        public void OnUpdateBodyWeight()
        {
            try
            {
              // With no readings, only the ideal-weight view is shown; with one or more, the full
              // view is shown, although a difference is only computed from two readings on.
              if (MyWellness.VmObservationStatic.BodyWeight.Count < 1)
                    {
                    AllBodyWeight = false;
                    OnlyIdealBodyWeight = true;
            }
                else if (MyWellness.VmObservationStatic.BodyWeight.Count >= 1)
                    {
                        AllBodyWeight = true;
                        OnlyIdealBodyWeight = false;
                        
                        CalculateWeightDifference();
                    }

                
                    // Runs in both branches, so the ideal weight is refreshed even when there are
                    // no readings.
                    ProcessOtherBodySegments();
                
            }
            catch (Exception ex)
            {
                // Any exception is caught and discarded; steps after the throwing one are skipped,
                // and their properties keep their previous values.
                ;
            }
        }

        /// <summary>
        /// Fills IdealBodyWeight from height and gender, then BMI, BSA, BMR and the five calorie
        /// values from CurrentBodyWeight.
        /// </summary>
        public void ProcessOtherBodySegments()
        {
            // Gender is matched by its first letter, so "M" or "Male" takes the 50 base and "F" or
            // "Female" takes the 45.5 base.
            if (MyWellness.VMPatientStatic.SelectedPatient.Gender.StartsWith("M") || MyWellness.VMPatientStatic.SelectedPatient.Gender == "Male" || MyWellness.VMPatientStatic.SelectedPatient.Gender == "male")
            {
                // Adds 2.3 for each height unit above 60 and rounds to a whole number; example:
                // Height 70 gives 50 + 2.3 * 10 = 73. Math.Abs turns a negative result positive,
                // so Height 30 gives 50 - 69 = -19, shown as 19.
                IdealBodyWeight = Math.Abs(Math.Round(50.0 + 2.3 * ((double)MyWellness.VMPatientStatic.SelectedPatient.Height - 60), 0));
            }
            else
            {
                // A gender starting with neither letter leaves IdealBodyWeight unchanged.
                if (MyWellness.VMPatientStatic.SelectedPatient.Gender.StartsWith("F") || MyWellness.VMPatientStatic.SelectedPatient.Gender == "Female" || MyWellness.VMPatientStatic.SelectedPatient.Gender == "female")
                {
                    IdealBodyWeight = Math.Abs(Math.Round(45.5 + 2.3 * (double)(MyWellness.VMPatientStatic.SelectedPatient.Height - 60), 0));
                }
            }

            // The vitals below depend on CurrentBodyWeight, which is not set in this class, so it
            // must be assigned before this call for BMI, BSA and BMR to update.
            if (CurrentBodyWeight == null)
                return;
            if (!CurrentBodyWeight.Value1.HasValue)
                return;
            VitalCalculationManager vitalCalculationManager = new VitalCalculationManager();
            // The weight unit is passed as "lbs" for every reading; height, its unit, gender and
            // date of birth come from the selected patient.
            Results result = vitalCalculationManager.CalculateVitals("lbs", Double.Parse(CurrentBodyWeight.Value1.ToString()), MyWellness.VMPatientStatic.SelectedPatient.HeightUnit, (double)MyWellness.VMPatientStatic.SelectedPatient.Height, MyWellness.VMPatientStatic.SelectedPatient.Gender, ApplicationMode.MWP, MyWellness.VMPatientStatic.SelectedPatient.DOB);
            if (result != null)
            {
                BMI = result.BMI;
                BSA =result.BSA;
                // BMR is parsed and rounded to one decimal place, so "1650.37" becomes "1650.4".
                BMR = Math.Round(decimal.Parse(result.BMR), 1).ToString();

                if(BMR!="N/A" & BMR!=null)
                {
                    // Each value is BMR times a fixed multiplier, rounded to a whole number;
                    // example: BMR 1600 gives 1920 for LNEValue, 2200 for LAV, 2400 for MAValue,
                    // 2760 for VAValue and 3200 for HFTValue.
                    LNEValue = string.Format("{0} Kcal/day", Math.Round(double.Parse(BMR) * 1.2).ToString());
                    LAV = string.Format("{0} Kcal/day", Math.Round(double.Parse(BMR) * 1.375).ToString());
                    MAValue = string.Format("{0} Kcal/day", Math.Round(double.Parse(BMR) * 1.5).ToString());
                    VAValue = string.Format("{0} Kcal/day", Math.Round(double.Parse(BMR) * 1.725).ToString());
                    HFTValue = string.Format("{0} Kcal/day", Math.Round(double.Parse(BMR) * 2.0).ToString());
                }
            }
        }

        /// <summary>
        /// Like the other properties below except WeightStatus, the setter raises PropertyChanged
        /// on every assignment, even when the value is unchanged.
        /// </summary>
        public PatientObservation CurrentBodyWeight
        {
            get
            {
                return this._CurrentBodyWeight;
            }
            set
            {
                this._CurrentBodyWeight = value;
                OnPropertyChanged("CurrentBodyWeight");
            }
        }

        public string BMI
        {
            get
            {
                return this._BMI;
            }
            set
            {
                this._BMI = value;
                OnPropertyChanged("BMI");
            }
        }

        public string BSA
        {
            get
            {
                return this._BSA;
            }
            set
            {
                this._BSA = value;
                OnPropertyChanged("BSA");
            }
        }

        /// <summary>
        /// A plain auto-property, so setting it raises no change notification and bound views do
        /// not refresh.
        /// </summary>
        public string WeightStatus { get; set; }


        public string HFTValue
        {
            get
            {
                return this._HFTValue;
            }
            set
            {
                this._HFTValue = value;
                OnPropertyChanged("HFTValue");
            }
        }

        public string VAValue
        {
            get
            {
                return this._VAValue;
            }
            set
            {
                this._VAValue = value;
                OnPropertyChanged("VAValue");
            }
        }

        public string MAValue
        {
            get
            {
                return this._MAValue;
            }
            set
            {
                this._MAValue = value;
                OnPropertyChanged("MAValue");
            }
        }

        public string LNEValue
        {
            get
            {
                return this._LNEValue;
            }
            set
            {
                this._LNEValue = value;
                OnPropertyChanged("LNEValue");
            }
        }

        public string LAV
        {
            get
            {
                return this._LAV;
            }
            set
            {
                this._LAV = value;
                OnPropertyChanged("LAV");
            }
        }
        public double IdealBodyWeight { get { return this._IdealBodyWeight; } set { this._IdealBodyWeight = value; OnPropertyChanged("IdealBodyWeight"); } }
        public bool OnlyIdealBodyWeight
        {
            get
            {
                return this._OnlyIdealBodyWeight;
            }
            set
            {
                this._OnlyIdealBodyWeight = value;
                OnPropertyChanged("OnlyIdealBodyWeight");
            }
        }
        public bool AllBodyWeight
        {
            get
            {
                return this._AllBodyWeight;
            }
            set
            {
                this._AllBodyWeight = value;
                OnPropertyChanged("AllBodyWeight");
            }
        }
        public string WeightDiffrerenceValue
        {
            get
            {
                return this._WeightDiffrerenceValue;
            }
            set
            {
                this._WeightDiffrerenceValue = value;
                OnPropertyChanged("WeightDiffrerenceValue");
            }
        }

        public string WeightDifference
        {
            get
            {
                return this._WeightDifference;
            }
            set
            {
                this._WeightDifference = value;
                OnPropertyChanged("WeightDifference");
            }
        }
        
        public decimal BSAValue
        {
            get
            {
                return _BSAValue;
            }
            set
            {
                this._BSAValue = value;
                OnPropertyChanged(nameof(BSAValue));
            }
        }
        
        public decimal BMIValue
        {
            get
            {
                return _BMIValue;
            }
            set
            {
                this._BMIValue = value;
                OnPropertyChanged(nameof(BMIValue));
            }
        }

        public string BMR
        {
            get
            {
                return this._BMR;
            }
            set
            {
                this._BMR = value;
                OnPropertyChanged(nameof(BMR));
            }
        }

    }
}
