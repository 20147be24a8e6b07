using System;

namespace DALRITRO.Utilities.FixedSizeFormatting
{
    /// <summary>
    /// DefaultInt64Formatter is a Default Formatter for Int64 members, in case a member doesnt
    /// have any formatting or custom attribute. 
    /// </summary>
    internal class DefaultInt64Formatter : IFormatter
    {
        string IFormatter.Format(object obj, FixedSizeMemberAttribute att)
        {
            return ((long)obj).ToString(att.Format);
        }

        object IFormatter.Parse(string value, FixedSizeMemberAttribute att)
        {
            if (String.IsNullOrEmpty(value))
                return 0L;

            var intAtt = att as NumericFixedSizeMemberAttribute;
            return Int64.Parse(value, intAtt != null ? intAtt.NumberStyles : System.Globalization.NumberStyles.Number);
        }
    }
}
