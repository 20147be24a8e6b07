/*
 * Writes and reads DateTime members as text in the attribute's Format. When no Format is set, the
 * twelve-digit yyMMddHHmmss pattern is used, with two digits each for year, month, day, hour,
 * minute and second. The object-based members cast or box and call the typed ones.
 */
using System;
using System.Globalization;

namespace DALRITRO.Utilities.FixedSizeFormatting
{
    /// <summary>
    /// Implements DateTime Formatter as default formatter
    /// </summary>
    class DefaultDateTimeFormatter : IFormatter<DateTime>, IFormatter
    {
        /// <summary>
        /// Default yyMMddHHmmss Format
        /// </summary>
        internal const string DATE_TIME_FORMAT = "yyMMddHHmmss";

        #region IFormatter Members

        string IFormatter.Format(object obj, FixedSizeMemberAttribute att)
        {
            return this.Format((DateTime)obj, att);
        }

        object IFormatter.Parse(string value, FixedSizeMemberAttribute att)
        {
            return Parse(value, att);
        }

        #endregion





        #region IFormatter<DateTime> Members

        public string Format(DateTime obj, FixedSizeMemberAttribute att)
        {
            if (att.HasFormat)
            {
                // ToString here uses the current culture, while parsing uses the invariant
                // culture; for a format made only of digits, both give the same text.
                return obj.ToString(att.Format);
            }
            else
            {
                return obj.ToString(DATE_TIME_FORMAT);
            }
        }

        public DateTime Parse(string value, FixedSizeMemberAttribute att)
        {
            DateTime ans;

            var format = DATE_TIME_FORMAT;
            if (att.HasFormat)
            {
                format = att.Format;
            }

            // TryParseExact needs the whole text to match the format, so any padding left in the
            // value makes it fail. AssumeLocal marks the parsed value as local time.
            if (DateTime.TryParseExact(value, format, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out ans))
            {
                return ans;
            }
            else
                throw new FormatException("Invalid DateTime Format");


        }

        public bool TryParse(string s, out DateTime result, FixedSizeMemberAttribute att)
        {
            var format = DATE_TIME_FORMAT;
            // A null attribute is accepted here and selects the default pattern.
            if (att != null && att.HasFormat)
            {
                format = att.Format;
            }

            return DateTime.TryParseExact(s, format, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out result);
        }

        #endregion
    }
}
