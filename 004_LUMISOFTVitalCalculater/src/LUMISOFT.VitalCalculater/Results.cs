/*
 * Holds one calculation's outputs as display-ready strings, with BMI and BSA carrying their unit
 * suffix, plus the advice entries chosen from the weight status.
 */
using System.Collections.ObjectModel;

public class Results
{
    /// <summary>
    /// Creating Treatments here lets advice be appended later without a null check.
    /// </summary>
    public Results()
    {
        Treatments = new ObservableCollection<TreatmentStatement>();
    }
    public ObservableCollection<TreatmentStatement> Treatments { get; set; }
    public string WeightStatus { get; set; }
    
    public string WHR { get; set; }
    public string WHRStatement { get; set; }

    public string BMI { get; set; }
    public string BSA { get; set; }
    public string IdealBodyWeight { get; set; }
    public string AdjustedBodyWeight { get; set; }
    public string BMR { get; set; }

}
    public class TreatmentStatement
    {
        public string HeadingName
        {
            get;
            set;
        }
        public string Description
        {
            get;
            set;
        }
    }
