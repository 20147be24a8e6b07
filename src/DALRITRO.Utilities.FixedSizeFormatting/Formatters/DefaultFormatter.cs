/*
 * Writes a value with the member's Format when it implements IFormattable, and otherwise with
 * ToString. Text is read back unchanged, as a string.
 */
using System;

namespace DALRITRO.Utilities.FixedSizeFormatting
{
    /// <summary>
    /// Default Formatter
    /// </summary>
    internal class DefaultFormatter : IFormatter
    {
        #region IFormatter Members

        public string Format(object obj, FixedSizeMemberAttribute att)
        {
            if (obj == null)
                return String.Empty;
            else if (obj is IFormattable && !String.IsNullOrEmpty(att.Format))
            {
                IFormattable o = obj as IFormattable;
                // A null provider means the current culture; for example, 12.5 with Format "0.00"
                // gives "12.50".
                return o.ToString(att.Format, null);
            }
            else
                return obj.ToString();
        }

        public object Parse(string value, FixedSizeMemberAttribute att)
        {
            return value;
        }

        #endregion
    }
}
