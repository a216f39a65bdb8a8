// Stand-in for WAF's System.Waf.Foundation.ValidatableModel: a Model that validates its
// properties against their data annotations and reports the errors.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace System.Waf.Foundation
{
    public abstract class ValidatableModel : Model, INotifyDataErrorInfo
    {
        private readonly Dictionary<string, List<ValidationResult>> errors = new Dictionary<string, List<ValidationResult>>();

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        public bool HasErrors => errors.Values.Any(e => e.Count > 0);

        public IEnumerable GetErrors(string propertyName)
        {
            return errors.TryGetValue(propertyName ?? string.Empty, out var list) ? list : Enumerable.Empty<ValidationResult>();
        }

        /// <summary>
        /// Validates the value against the attributes of the property, keeps the errors found and
        /// returns true when there are none.
        /// </summary>
        protected bool ValidateProperty(object value, string propertyName)
        {
            var results = new List<ValidationResult>();
            bool isValid = Validator.TryValidateProperty(value, new ValidationContext(this) { MemberName = propertyName }, results);
            errors[propertyName] = results;
            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
            return isValid;
        }
    }
}
