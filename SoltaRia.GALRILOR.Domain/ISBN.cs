/*
 * Validates, converts and extracts ISBNs. CheckISBN10 and CheckISBN13 strip hyphens and spaces and
 * reject entries caught by IsUncorrectISBN. They then compare the last character with a check
 * digit computed from the others. The two Convert methods recompute the check digit for the other
 * form. GetISBN13sFromText finds ten-digit and 978-prefixed thirteen-digit candidates with regular
 * expressions, keeps those that pass the checks, turns ten-digit ones into ISBN13 and returns the
 * distinct results. The check and convert methods catch every exception and report failure as
 * false or an empty string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;


namespace SoltaRia.GALRILOR.Domain
{
    public static partial class ISBN
	{
		#region Var & Fields

		/// <summary>
		/// Exact strings rejected before any checksum work: ten-digit runs of repeated or
		/// sequential digits, each paired with a 978-prefixed thirteen-digit string.
		/// </summary>
		public static string[] UncorrectISBN = new string[] { 
			"0000000000", "9780000000002",
			"0123456789", "9780123456786",
			
			"1111111111", "9781111111113",
			"2222222222", "9782222222224",
			"3333333333", "9783333333335",
			"4444444444", "9784444444446",
			"5555555555", "9785555555557",
			"6666666666", "9786666666668",
			"7777777777", "9787777777779",
			"8888888888", "9788888888880",
			"9999999999", "9789999999991" };

		#endregion

		#region Other

        /// <summary>
        /// Проверка на не правильные ISBN
        /// </summary>
		public static bool IsUncorrectISBN(string isbn)
		{
            // Null or empty counts as incorrect. The list lookup is an exact string match, so
            // callers strip hyphens and spaces first, as the check methods do. Anything starting
            // with 978978 is also rejected.
            if (string.IsNullOrEmpty(isbn))
            {
                return true;
            }

			if (Array.IndexOf(ISBN.UncorrectISBN, isbn) > -1)
				return true;

			if (isbn.StartsWith("978978"))
				return true;

			return false;
		}

		#endregion

		#region Check methods

        /// <summary>
        /// Проверяет ISBN на корректность
        /// </summary>
        public static bool CheckISBN10(string isbn)
        {
            try
            {
                if (string.IsNullOrEmpty(isbn))
                    return false;

                isbn = isbn.Replace("-", string.Empty).Replace(" ", string.Empty);

                if (isbn.Length != 10)
                    return false;

                if (ISBN.IsUncorrectISBN(isbn))
                    return false;
                // Ten-character strings starting with 978 are refused. In GetISBN13sFromText this
                // makes a ten-digit match taken from the start of a 978 ISBN13 fail here.
                if (isbn.StartsWith("978"))
                    return false;


                // Only the first nine characters must be digits; they are weighted 10 down to 2.
                // Example 0306406152: 0*10+3*9+0*8+6*7+4*6+0*5+6*4+1*3+5*2 = 130, 130 mod 11 = 9,
                // so CD = 2, matching the last digit.
                int sumDigits = 0;
                int mult = 10;
                char[] isbnArray = isbn.ToCharArray();
                for (int i = 0; (i < (isbnArray.Length - 1)); i++)
                {
                    int value = 0;
                    if (!int.TryParse(isbnArray[i].ToString(), out value))
                    {
                        return false;
                    }
                    sumDigits += value * mult;
                    mult--;
                }

                int CD = 11 - (sumDigits % 11);
                int isbn_cd;

                // A final X, Latin or Cyrillic and in either case after ToUpper, stands for 10.
                if (String.Compare(isbn.Substring(9, 1).ToUpper(), "X") == 0 || String.Compare(isbn.Substring(9, 1).ToUpper(), "Х") == 0)
                {
                    isbn_cd = 10;
                }
                else
                {
                    // Any other non-digit final character fails.
                    if (char.IsDigit(char.Parse(isbn.Substring(9, 1))))
                        isbn_cd = System.Convert.ToInt32(isbn.Substring(9, 1));
                    else
                        return false;
                }

                // A sum divisible by 11 gives CD = 11, which matches a check digit of 0.
                if ((CD == 11) && (isbn_cd == 0))
                    return true;

                if (isbn_cd == CD)
                    return true;
                else
                    return false;
            }
            catch (Exception ex)
            {
                string err = ex.Message; //Ошибка
                return false;
            }
        }

        /// <summary>
        /// Проверяет ISBN13 на корректность
        /// </summary>
        public static bool CheckISBN13(string isbn13)
        {
            try
            {
                if (string.IsNullOrEmpty(isbn13))
                    return false;

                isbn13 = isbn13.Replace("-", string.Empty).Replace(" ", string.Empty);

                if (isbn13.Length != 13)
                    return false;

                if (ISBN.IsUncorrectISBN(isbn13))
                    return false;

                char[] isbnArray = isbn13.ToCharArray();

                // Only 978 and 979 prefixes are accepted.
                if (!isbn13.StartsWith("978") && !isbn13.StartsWith("979"))
                    return false;


                // Weights alternate 1 and 3 over the first twelve digits, starting with 1. Example
                // 9780306406157: the weighted sum is 93, 93 mod 10 = 3, so CD = 7, matching the
                // last digit.
                int sumDigits = 0;
                for (int i = 1; i < isbnArray.Length; i++)
                {
                    // Проверяем не является ли текущий символ нецифровым.                
                    if (!char.IsDigit(isbnArray[i - 1]))
                        return false;

                    int digit = System.Convert.ToInt32(isbnArray[i - 1].ToString());
                    if (i % 2 == 0)
                    {
                        sumDigits += digit * 3;
                    }
                    else
                    {
                        sumDigits += digit;
                    }
                }
                // A non-digit last character makes Convert throw, and the catch turns that into
                // false.
                int isbn13last = System.Convert.ToInt32(isbn13.Substring(12, 1));

                int CD = 10 - (sumDigits % 10);

                // CD = 10 arises when the sum is a multiple of 10 and matches a check digit of 0.
                if ((CD == 10) && (isbn13last == 0))
                    return true;

                if (isbn13last == CD)
                    return true;
                else
                    return false;

            }
            catch (Exception ex)
            {
                string err = ex.Message; //Ошибка
                return false;
            }
        }

        /// <summary>
        /// Конвертация ISBN10 в ISBN13
        /// </summary>
        public static string ConvertISBN10ToISBN13(string isbn10)
        {
            try
            {
                if (string.IsNullOrEmpty(isbn10))
                    return string.Empty;

                isbn10 = isbn10.Replace("-", string.Empty).Replace(" ", string.Empty);

                if (isbn10.Length != 10)
                    return string.Empty;

                // The input's own check digit is dropped and never validated. Only the first nine
                // characters are used, and each must be a digit.
                string isbn = "978" + isbn10.Substring(0, 9);

                char[] isbnArray = isbn.ToCharArray();

                int sumDigits = 0;
                for (int i = 1; i < isbnArray.Length + 1; i++)
                {
                    int tmp = 0;

                    if (!Int32.TryParse(isbnArray[i - 1].ToString(), out tmp))
                        return string.Empty;

                    if (i % 2 == 0)
                    {
                        sumDigits += tmp * 3;
                    }
                    else
                    {
                        sumDigits += tmp;
                    }
                }
                // Uses the same 1-3 weighting as CheckISBN13. Input 0306406152 gives 978030640615
                // with sum 93, so 7 is appended: 9780306406157. A sum divisible by 10 appends 0
                // instead of 10.
                var val = 10 - (sumDigits % 10);
                if (sumDigits%10 == 0)
                    val = 0;
                return isbn + val;
            }
            catch (Exception ex)
            {
                string error = ex.Message;
                return string.Empty;
            }

        }

        /// <summary>
        /// Конвертация ISBN13 в ISBN10
        /// </summary>
        public static string ConvertISBN13ToISBN10(string isbn13)
        {
            try
            {
                if (string.IsNullOrEmpty(isbn13))
                    return string.Empty;

                isbn13 = isbn13.Replace("-", string.Empty).Replace(" ", string.Empty);

                if (isbn13.Length != 13)
                    return string.Empty;

                // Only 978 numbers have an ISBN10 form; 979 and other prefixes return empty.
                if (isbn13.Substring(0, 3) != "978")
                    return string.Empty;

                string isbn10 = isbn13.Substring(3, 9);
                char[] isbnArray = isbn10.ToCharArray();

                int sumDigits = 0;
                int mult = 10;
                for (int i = 0; i < isbnArray.Length; i++)
                {
                    int value = 0;
                    if (!int.TryParse(isbnArray[i].ToString(), out value))
                    {
                        return string.Empty;
                    }
                    sumDigits += value * mult;
                    mult--;
                }
                // Characters 4 to 12 are weighted 10 down to 2, and the old check digit is
                // ignored. For 9780306406157, 030640615 sums to 130 and res is 2, giving
                // 0306406152. A res of 10 appends X and 11 appends 0.
                int res = 11 - (sumDigits % 11);
                switch (res)
                {
                    case 10:
                        isbn10 += "X";
                        break;

                    case 11:
                        isbn10 += 0;
                        break;

                    default:
                        isbn10 += res;
                        break;
                }
                return isbn10;
            }
            catch (Exception ex)
            {
                string error = ex.Message;
                return string.Empty;
            }
        }


        /// <summary>
        /// Оставляет в строке только цифры и знак X контрольной цифры ISBN10
        /// </summary>
        public static string GetDigitFromString(string text)
        {
            // The Latin x/X and the Cyrillic Х are kept, so an ISBN10 ending in X is still found.
            if (string.IsNullOrEmpty(text))
                return string.Empty;

            return new string(text.Where(c => (c >= '0' && c <= '9') || c == 'x' || c == 'X' || c == 'Х').ToArray());
        }

        /// <summary>
        /// Возвращает найденный ISBN13 в тексте
        /// </summary>
        public static string GetISBN13fromText(string text, bool isOnlyDigit)
        {
            var isbns = GetISBN13sFromText(text, isOnlyDigit);

            // When nothing is found, FirstOrDefault yields null, not an empty string.
            if (isbns == null)
                return string.Empty;
            else
                return isbns.FirstOrDefault();
        }

        /// <summary>
        /// Возвращает найденные ISBN13 в тексте
        /// </summary>
        public static IEnumerable<string> GetISBN13sFromText(string text, bool isOnlyDigit)
        {
            if (string.IsNullOrEmpty(text))
                return new string[0];

            var listIsbn = new List<string>();

            // With isOnlyDigit, every character except digits and X letters is dropped. Separators
            // disappear and neighbouring numbers join into one run before matching.
            string textOut = isOnlyDigit ? GetDigitFromString(text) : text;

            #region ISBN10
            
            // Nine digits and a final digit or X, each optionally followed by one hyphen or space;
            // matches do not overlap and are scanned left to right.
            Regex rx10 = new Regex(@"(\d)[- ]?(\d)[- ]?(\d)[- ]?(\d)[- ]?(\d)[- ]?(\d)[- ]?(\d)[- ]?(\d)[- ]?(\d)[- ]?([0-9xXХ])" );
            if (rx10.IsMatch(textOut))
            {
                MatchCollection mc = rx10.Matches(textOut);
                for (int match_num = 0; match_num < (mc.Count); match_num++)
                {
                    string strTemp = mc[match_num].Groups[0].Value.Trim();
                    // Separators inside the match are removed before the check, and a passing
                    // ten-digit ISBN is stored in its converted thirteen-digit form.
                    strTemp = GetDigitFromString(strTemp);
                    if (CheckISBN10(strTemp))
                    {
                        listIsbn.Add(ConvertISBN10ToISBN13(strTemp));
                    }
                }
            }
            #endregion

            #region ISBN13

            // Matches 978 plus ten more digits, so 979 numbers are not found here. A trailing
            // separator may be captured and is removed below.
            Regex rx13 = new Regex(@"(978[- ]?\d[- ]?\d[- ]?\d[- ]?\d[- ]?\d[- ]?\d[- ]?\d[- ]?\d[- ]?\d[- ]?\d[- ]?)");
            if (rx13.IsMatch(textOut))
            {
                MatchCollection mc = rx13.Matches(textOut);
                for (int match_num = 0; match_num < (mc.Count); match_num++)
                {
                    string strTemp = mc[match_num].Groups[0].Value.Trim();
                    strTemp = GetDigitFromString(strTemp);
                    if (CheckISBN13(strTemp))
                    {
                        listIsbn.Add(strTemp);
                    }
                }
            }

            #endregion

            #region ISBN

            // Empty conversions are dropped, and duplicates, such as one book written in both
            // forms, collapse to one. Ten-digit finds stay ahead of thirteen-digit ones, which
            // decides what GetISBN13fromText returns.
            return listIsbn
                .Where(s=>!string.IsNullOrEmpty(s))
                .Distinct();

            #endregion

        }

		#endregion
	}
}
