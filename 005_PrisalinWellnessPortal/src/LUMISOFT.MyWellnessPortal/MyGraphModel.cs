/*
 * Holds one chart point: a text XValue and nullable numeric YValue and ZValue, each setter raising
 * PropertyChanged through BaseViewModel so bound views pick up the change.
 */
using MvvmHelpers;
namespace LUMISOFT.MyWellnessPortal
{
    public class MyGraphModel:BaseViewModel
    {
        string xValue;

        public string XValue
        {
            get { return xValue; }
            set { xValue = value;OnPropertyChanged("XValue"); }
        }
        decimal? yValue;

        public decimal? YValue
        {
            get { return yValue; }
            set { yValue = value; OnPropertyChanged("YValue"); }
        }
        decimal? zValue;

        public decimal? ZValue
        {
            get { return zValue; }
            set { zValue = value; OnPropertyChanged("ZValue"); }
        }
    }
}
