/*
 * A validation rule that accepts every value, so a binding using it never reports an error.
 */
using System.Globalization;
using System.Windows.Controls;

namespace SoltaRia.GALRILOR.Presentation.Views
{
    public class DummyValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            return ValidationResult.ValidResult;
        }
    }
}
