/*
 * Defines four lifestyle observations, for smoking, alcohol, recreational drug use and exercise,
 * each derived from PatientObservation. Each editable field has a backing field and a property
 * whose setter stores the value and then raises its own change notification, so bound forms update
 * as entries change. None of the classes has a constructor, so unlike the glucose and kidney
 * observations they assign no AppID, patient ID or entry source here. Excercise uses non-nullable
 * numbers that default to 0, while the other classes leave unset amounts null.
 */
using LUMISOFT.MyWellnessPortal.Model;
using System;
using System.ComponentModel.DataAnnotations;

namespace LUMISOFT.MyWellnessPortal
{
    public class SmokingStatus : PatientObservation
    {
        [Display(Name = "SmokeStatus")]
        public string SmokeStatus { get { return  _SmokeStatus; } set { _SmokeStatus = value; OnPropertyChanged("SmokeStatus"); } }
        string _SmokeStatus;
        /// <summary>
        /// Duration and DurationUnit share the SmokingDuration group, and Qty and QtyUnit share
        /// SmokingQty, keeping each amount tied to its unit for display.
        /// </summary>
        [Display(GroupName = "SmokingDuration")]
       public decimal? Duration { get { return _Duration ; } set { _Duration = value; OnPropertyChanged("Duration"); } }
        decimal? _Duration;
        [Display(GroupName = "SmokingDuration")]
        public string DurationUnit { get { return _DurationUnit; } set { _DurationUnit = value; OnPropertyChanged("DurationUnit"); } }
        string _DurationUnit;
        [Display(GroupName = "SmokingQty")]
        public string QtyUnit { get { return _QtyUnit; } set { _QtyUnit = value; OnPropertyChanged("QtyUnit"); } }
        string _QtyUnit;
        /// <summary>
        /// ID is a plain auto-property with no change notification and is not assigned in this
        /// class.
        /// </summary>
        public Guid ID { get; set; }
        [Display(GroupName = "SmokingQty")]
        public decimal? Qty { get { return _Qty; } set { _Qty = value; OnPropertyChanged("Qty"); } }
        decimal? _Qty;
        public string Description {
            get { return _Description; } set { _Description = value; OnPropertyChanged("Description"); }
        }
        string _Description;
    }
    /// <summary>
    /// Alcohol records status, usage, duration and description but has no quantity or ID field of
    /// its own.
    /// </summary>
    public class Alcohol : PatientObservation
    {
        public string AlcoholStatus { get { return _AlcoholStatus; } set { _AlcoholStatus = value; OnPropertyChanged("AlcoholStatus"); } }
        string _AlcoholStatus;
        public string Usage { get { return _Usage; } set { _Usage = value; OnPropertyChanged("Usage"); } }
        /// <summary>
        /// Usage alone starts as an empty string; every other field in Alcohol starts as null.
        /// </summary>
        string _Usage = string.Empty;
        public string DurationUnit { get { return _DurationUnit; } set { _DurationUnit = value; OnPropertyChanged("DurationUnit"); } }
        string _DurationUnit;
        public decimal? Duration { get { return _Duration; } set { _Duration = value; OnPropertyChanged("Duration"); } }
        decimal? _Duration;
        public string Description
        {
            get { return _Description; } set { _Description = value; OnPropertyChanged("Description"); }
        }
        string _Description;
    }
    /// <summary>
    /// RecreationalDrug adds Substance and Route to quantity and duration fields shaped like those
    /// in SmokingStatus.
    /// </summary>
    public class RecreationalDrug : PatientObservation
    {
        public Guid ID { get; set; }
        public string DrugStatus { get { return _DrugStatus; } set { _DrugStatus = value; OnPropertyChanged("DrugStatus"); } }
        string _DrugStatus;
        public string Substance { get { return _Substance; } set { _Substance = value; OnPropertyChanged("Substance"); } }
        string _Substance;
        public decimal? Qty { get { return _Qty; } set { _Qty = value; OnPropertyChanged("Qty"); } }
        decimal? _Qty;
        public string QtyUnit { get { return _QtyUnit; } set { _QtyUnit = value; OnPropertyChanged("QtyUnit"); } }
        string _QtyUnit;
        public string Route { get { return _Route; } set { _Route = value; OnPropertyChanged("Route"); } }
        string _Route;
        public decimal? Duration { get { return _Duration; } set { _Duration = value; OnPropertyChanged("Duration"); } }
        decimal? _Duration;
        public string DurationUnit { get { return _DurationUnit; } set { _DurationUnit = value; OnPropertyChanged("DurationUnit"); } }
        string _DurationUnit;
        public string Description
        {
            get { return _Description; } set { _Description = value; OnPropertyChanged("Description"); }
        }
        string _Description;
    }
    /// <summary>
    /// Excercise pairs DailyDuration with DailyUnit and Duration with DurationUnit, alongside
    /// DayWeek, Type and a status.
    /// </summary>
    public class Excercise : PatientObservation
    {
        public Guid ID { get; set; }
        public string ExcerciseStatus { get { return _ExcerciseStatus; } set { _ExcerciseStatus = value; OnPropertyChanged("ExcerciseStatus"); } }
        string _ExcerciseStatus;
        public string Type { get { return _Type; } set { _Type = value; OnPropertyChanged("Type"); } }
        string _Type;
        /// <summary>
        /// DailyDuration, DayWeek and Duration cannot be null, so an untouched Excercise reports 0
        /// for each instead of an absent value.
        /// </summary>
        public decimal DailyDuration { get { return _DailyDuration; } set { _DailyDuration = value; OnPropertyChanged("DailyDuration"); } }
        decimal _DailyDuration;
        public string DailyUnit { get { return _DailyUnit; } set { _DailyUnit = value; OnPropertyChanged("DailyUnit"); } }
        string _DailyUnit;
        public int DayWeek { get { return _DayWeek; } set { _DayWeek = value; OnPropertyChanged("DayWeek"); } }
        int _DayWeek;
        public int Duration { get { return _Duration; } set { _Duration = value; OnPropertyChanged("Duration"); } }
        int _Duration;
        public string DurationUnit { get { return _DurationUnit; } set { _DurationUnit = value; OnPropertyChanged("DurationUnit"); } }
        string _DurationUnit;
        public string Description
        {
            get { return _Description; } set { _Description = value; OnPropertyChanged("Description"); }
        }
        string _Description;
    }
}
