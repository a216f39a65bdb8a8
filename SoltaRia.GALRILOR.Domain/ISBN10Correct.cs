/*
 * Validation attribute that passes null or empty values and otherwise runs the ISBN-10 check.
 */
using System.ComponentModel.DataAnnotations;

namespace SoltaRia.GALRILOR.Domain
{
    public class ISBN10Correct : ValidationAttribute
    {
        public string ISBN10 { get; set; }

        public ISBN10Correct(string isbn10)
        {
            ISBN10 = isbn10;
        }

        public override bool IsValid(object value)
        {
            // Blank counts as valid, so emptiness is left to Required.
            if (value != null && !string.IsNullOrEmpty(value.ToString()))
                return ISBN.CheckISBN10(value.ToString());
            return true;
        }
    }
}
