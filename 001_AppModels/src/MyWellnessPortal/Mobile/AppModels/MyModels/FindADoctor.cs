/*
 * Holds four string values, each kept in a private field that its property returns and sets
 * unchanged.
 */
using System.ComponentModel.DataAnnotations;

namespace LUMISOFT.MyWellnessPortal.My_Models
{
    /// <summary>
    /// This Entity Model is part of the application Portal.
    /// </summary>
    public class FindADoctor
    {
        /// <summary>
        /// The backing fields start null, and the setters store null or empty as given, so a getter
        /// returns null until its setter is called.
        /// </summary>
        private string _Speciality;
        private string _ClinincalInterest;
        private string _Gender;
        private string _Name;

        /// <summary>
        /// Unlike the notifying models, these setters raise no change event, so a view bound to
        /// this object does not refresh when a value is assigned later.
        /// </summary>
        public string Speciality
        {
            get
            {
                return _Speciality;


            }
            set
            {
                _Speciality = value;
            }
        }

        public string ClinincalInterest
        {
            get
            {
                return _ClinincalInterest;


            }
            set
            {
                _ClinincalInterest = value;
            }
        }

        public string Gender
        {
            get
            {
                return _Gender;


            }
            set
            {
                _Gender = value;
            }
        }

        public string Name
        {
            get
            {
                return _Name;


            }
            set
            {
                _Name = value;
            }
        }

    }
}
