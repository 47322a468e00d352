using System;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.MyModels
{
    /// <Detail>
    /// Triage Option
    /// </Detail>
    public class TriageOption : BindableObject
    {
        /// <Detail>
        /// Description property
        /// </Detail>
        private string _Description;
        /// <Detail>
        /// Description property
        /// </Detail>
        public string Description { get { return _Description; } set { _Description = value; OnPropertyChanged("Description"); } }

        /// <Detail>
        /// Qid property
        /// </Detail>
        private int _Qid;
        /// <Detail>
        /// Qid property
        /// </Detail>
        public int Qid { get { return _Qid; } set { _Qid = value; OnPropertyChanged("Qid"); } }

        /// <Detail>
        /// OptionID property
        /// </Detail>
        public Guid OptionID { get; set; }
        /// <Detail>
        /// Member constructor for initializing option ID
        /// </Detail>
        public TriageOption()
        {
            // Each option gets a new Guid, so two options with the same Qid and Value are still
            // distinct. When deserialising, a stored OptionID overwrites this value.
            OptionID = Guid.NewGuid();
        }
        /// <Detail>
        /// Value property
        /// </Detail>
        private int _Value;
        /// <Detail>
        /// Value property
        /// </Detail>
        public int Value { get { return _Value; } set { _Value = value; OnPropertyChanged("Value"); } }
    }
}
