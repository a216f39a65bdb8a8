/*
 * Writes and reads records of fields with a delimiter and a text qualifier of any length. Write
 * quotes only the fields that need it, and Read undoes that quoting. An empty qualifier turns
 * quoting off in both directions.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SoltaRia.GALRILOR.Applications.Services
{
    /// <summary>
    /// Records of fields split by a delimiter; a field that holds the delimiter, the text
    /// qualifier or a line break is written between qualifiers, with the qualifier doubled inside.
    /// </summary>
    public static class DelimitedText
    {
        public static string Write(IEnumerable<IEnumerable<string>> records, string delimiter, string qualifier)
        {
            var text = new StringBuilder();
            foreach (var record in records)
            {
                // Null fields are written empty, and every record, the last included, ends with
                // the platform's line break.
                text.AppendLine(string.Join(delimiter, record.Select(field => Quote(field ?? string.Empty, delimiter, qualifier))));
            }
            return text.ToString();
        }

        public static List<string[]> Read(string text, string delimiter, string qualifier)
        {
            var records = new List<string[]>();
            var record = new List<string>();
            var field = new StringBuilder();
            // True between an opening qualifier and its closing one; delimiters and line breaks
            // inside are kept as text.
            bool quoted = false;
            int i = 0;
            while (i < text.Length)
            {
                if (quoted)
                {
                    // A doubled qualifier inside quotes stands for one qualifier and does not
                    // close the field: with qualifier ", the input "a""b" reads as a"b.
                    if (string.CompareOrdinal(text, i, qualifier + qualifier, 0, 2 * qualifier.Length) == 0)
                    {
                        field.Append(qualifier);
                        i += 2 * qualifier.Length;
                    }
                    else if (string.CompareOrdinal(text, i, qualifier, 0, qualifier.Length) == 0)
                    {
                        quoted = false;
                        i += qualifier.Length;
                    }
                    else
                    {
                        field.Append(text[i++]);
                    }
                }
                else if (qualifier.Length > 0 && field.Length == 0 && string.CompareOrdinal(text, i, qualifier, 0, qualifier.Length) == 0)
                {
                    // A qualifier opens quoting only at the start of a field; one met later in an
                    // unquoted field is kept as text.
                    quoted = true;
                    i += qualifier.Length;
                }
                else if (string.CompareOrdinal(text, i, delimiter, 0, delimiter.Length) == 0)
                {
                    record.Add(field.ToString());
                    field.Clear();
                    i += delimiter.Length;
                }
                else if (text[i] == '\r' || text[i] == '\n')
                {
                    // \r\n, \r and \n each end a record, with the pair counting as a single break.
                    i += text[i] == '\r' && i + 1 < text.Length && text[i + 1] == '\n' ? 2 : 1;
                    EndRecord(records, record, field);
                }
                else
                {
                    field.Append(text[i++]);
                }
            }
            // The last record needs no trailing line break.
            EndRecord(records, record, field);
            return records;
        }

        private static void EndRecord(List<string[]> records, List<string> record, StringBuilder field)
        {
            record.Add(field.ToString());
            field.Clear();
            // A line holding a single empty field, such as a blank line or the end after a
            // trailing break, adds no record; a line of only delimiters still does.
            if (record.Count > 1 || record[0].Length > 0)
            {
                records.Add(record.ToArray());
            }
            record.Clear();
        }

        private static string Quote(string field, string delimiter, string qualifier)
        {
            // With a qualifier, a field is quoted when it holds the delimiter, the qualifier or a
            // line break: with delimiter , and qualifier ", the field say "hi" becomes "say
            // ""hi""".
            if (qualifier.Length > 0 && (field.Contains(delimiter) || field.Contains(qualifier) || field.Contains('\n') || field.Contains('\r')))
            {
                return qualifier + field.Replace(qualifier, qualifier + qualifier) + qualifier;
            }
            return field;
        }
    }
}
