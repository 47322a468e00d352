using Prisalin.WellnessPortal.MyInterfaces;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.MyModels.Common
{
    /// <summary>
    /// Validatable Model, Which validates different fields values depending on Validatable Rules
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ValidatableObject<T> : ExtendedBindableObject, IValidity
    {
        /// <summary>
        /// Constructor. 
        /// </summary>
        public ValidatableObject()
        {
            // Starts valid, so a field that has not been checked yet shows no error before the
            // first Validate call.
            _isValid = true;
            _errors = new List<string>();
            _validations = new List<IValidationRule<T>>();
        }

        #region Properties

        /// <summary>
        /// Get validations
        /// </summary>
        public List<IValidationRule<T>> Validations => _validations;
        /// <summary>
        /// Get and Set Errors
        /// </summary>
        public List<string> Errors
        {
            get
            {
                return _errors;
            }
            set
            {
                _errors = value;
                RaisePropertyChanged(() => Errors);
            }
        }

        /// <summary>
        /// Get and set Value
        /// </summary>
        public T Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
                RaisePropertyChanged(() => Value);
            }
        }

        /// <summary>
        /// Gets and sets a value indicating whether this instance is valid.
        /// Boolona indication for valid or not
        /// </summary>
        /// <value><c>true</c> if this instance is valid; otherwise, <c>false</c>.</value>
        public bool IsValid
        {
            get
            {
                return _isValid;
            }
            set
            {
                _isValid = value;
                RaisePropertyChanged(() => IsValid);
            }
        }
        #endregion
        #region Methods


        /// <summary>
        /// Perform Validations, Validate whether this instance is valid.
        /// </summary>
        /// <returns><c>true</c>, if was validated, <c>false</c> otherwise.</returns>
        public bool Validate()
        {
            // Empties the current list in place, so anyone still holding that list sees it empty.
            Errors.Clear();
            // This query is lazy; the rules run only when ToList evaluates it below. Rules run in
            // list order, and every failing rule adds its message, so duplicates are kept.
            IEnumerable<string> errors = _validations.Where(v => !v.Check(Value)).Select(v => v.ValidationMessage);

            Errors = errors.ToList();
            // With no rules, or when all rules pass, Errors is empty and the value is valid. For
            // example, with two rules and one failing, Errors holds one message and IsValid is
            // false.
            IsValid = !Errors.Any();

            return IsValid;
        }
        #endregion
        #region Fields
        readonly List<IValidationRule<T>> _validations;

        List<string> _errors;
        T _value;
        bool _isValid;
        #endregion
    }
}
