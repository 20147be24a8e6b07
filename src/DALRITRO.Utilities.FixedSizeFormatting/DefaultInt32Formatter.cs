/*
 * Converts Int32 values to and from text for fixed-size members, taking the format string and
 * number styles from the member's attribute; the non-generic IFormatter members unbox and forward
 * to the generic ones.
 */
using System;

namespace DALRITRO.Utilities.FixedSizeFormatting
{
    /// <summary>
    /// DefaultInt32Formatter is a Default Formatter for Int32 members, in cass a member doesnt
    /// have any formatting or custom attribute. 
    /// </summary>
    internal class DefaultInt32Formatter : IFormatter<int>
    {
        string IFormatter<int>.Format(int obj, FixedSizeMemberAttribute att)
        {
            // A null or empty Format falls back to plain ToString, so 42 gives "42", while Format
            // "D5" gives "00042".
            if (!String.IsNullOrEmpty(att.Format))
            {
                return obj.ToString(att.Format);
            }
            else
                return obj.ToString();
        }

        int IFormatter<int>.Parse(string value, FixedSizeMemberAttribute att)
        {
            // Blank fields parse as 0 instead of throwing.
            if (String.IsNullOrEmpty(value))
                return 0;
            
            System.Globalization.NumberStyles numStyle = System.Globalization.NumberStyles.Number;
            var intAtt = att as NumericFixedSizeMemberAttribute;
            // Only a numeric attribute can override the styles; any other keeps
            // NumberStyles.Number.
            if (intAtt != null)
            {
                numStyle = intAtt.NumberStyles;
            }
    
            return Int32.Parse(value,numStyle);
        }

        bool IFormatter<int>.TryParse(string s, out int result, FixedSizeMemberAttribute att)
        {
            try
            {
                // Any exception from Parse, such as bad format or overflow, becomes false with
                // result 0.
                result = (this as IFormatter<int>).Parse(s, att);
                return true;
            }
            catch
            {
                result = 0;
                return false;
            }
        }

        string IFormatter.Format(object obj, FixedSizeMemberAttribute att)
        {
            // The unboxing cast throws unless obj is a boxed int.
            return (this as IFormatter<int>).Format((int)obj, att);
        }

        object IFormatter.Parse(string value, FixedSizeMemberAttribute att)
        {
            return (this as IFormatter<int>).Parse(value, att);
        }
    }
}
