/*
 * Validation attribute that passes null or empty values and otherwise runs the ISBN-13 check.
 */
using System.ComponentModel.DataAnnotations;

namespace SoltaRia.GALRILOR.Domain
{
    public class ISBN13Correct : ValidationAttribute
    {
        public string ISBN13 { get; set; }

        public ISBN13Correct(string isbn13)
        {
            ISBN13 = isbn13;
        }

        public override bool IsValid(object value)
        {
            // Blank counts as valid, so emptiness is left to Required.
            if (value != null && !string.IsNullOrEmpty(value.ToString()))
                return ISBN.CheckISBN13(value.ToString());
            return true;
        }
    }
}
