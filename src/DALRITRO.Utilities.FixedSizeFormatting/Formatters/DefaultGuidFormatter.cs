/*
 * Writes Guid members in the attribute's Format, defaulting to "N" (32 hex digits, no hyphens),
 * and parses them back through the Guid constructor.
 */
using System;

namespace DALRITRO.Utilities.FixedSizeFormatting
{
    /// <summary>
    /// The Default Guid Formatter
    /// </summary>
    class DefaultGuidFormatter : IFormatter<Guid>, IFormatter
    {
        #region IFormatter Members

        string IFormatter.Format(object obj, FixedSizeMemberAttribute att)
        {
            return Format((Guid)obj, att);
        }

        object IFormatter.Parse(string value, FixedSizeMemberAttribute att)
        {
            return Parse(value, att);
        }
        #endregion
        #region IFormatter<Guid> Members


        public string Format(Guid obj, FixedSizeMemberAttribute att)
        {
            //Default Full String
            var format = "N";

            if (!String.IsNullOrEmpty(att.Format))
                format = att.Format;

            return obj.ToString(format);
        }

        public Guid Parse(string value, FixedSizeMemberAttribute att)
        {
            // The text is left-padded with '0' to the length the same format gives for Guid.Empty,
            // which is 32 for "N". A value whose leading zeros were trimmed as padding, such as
            // "1a", is restored to thirty zeros followed by "1a".
            return new Guid(value.PadLeft(Format(Guid.Empty, att).Length, '0'));
        }

        public bool TryParse(string s, out Guid result, FixedSizeMemberAttribute att)
        {
            result = Guid.Empty;
            return false;
        }

        #endregion
    }
}
