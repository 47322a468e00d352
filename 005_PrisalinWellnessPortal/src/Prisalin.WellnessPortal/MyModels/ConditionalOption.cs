using MvvmHelpers;

namespace Prisalin.WellnessPortal.MyModels
{
    /// <Detail>
    /// Conditional Option class
    /// </Detail>
    public class ConditionalOption : BaseViewModel
    {
        /// <Detail>
        /// Id property
        /// </Detail>
        public string ID { get; set; }

        /// <Detail>
        /// Private field for Name
        /// </Detail>
        private string _Name;
        /// <Detail>
        /// Name property
        /// </Detail>
        public string Name { get { return _Name; } set { _Name = value; OnPropertyChanged("Name"); } }

    }
}
