/*
 * Turns Boolean members into the attribute's true or false text and back. A member without a
 * BooleanFixedSizeMemberAttribute uses the defaults "1" and "0". The object-based members cast or
 * box and forward to the typed ones, which share one private Parse that either throws or reports
 * failure.
 */
using System;

namespace DALRITRO.Utilities.FixedSizeFormatting
{
    /// <summary>
    /// Implements the Default Boolean Attribute
    /// </summary>
    class DefaultBooleanFormatter : IFormatter<Boolean>, IFormatter
    {
        /// <summary>
        /// ... :D
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="att">The att.</param>
        /// <param name="result">The result.</param>
        /// <param name="throwException">if set to <c>true</c> [throw exception].</param>
        /// <returns></returns>
        private Boolean Parse(String value, FixedSizeMemberAttribute att, out Boolean result, Boolean throwException)
        {
            result = false;
            var batt = att as BooleanFixedSizeMemberAttribute ?? new BooleanFixedSizeMemberAttribute();
            // Matching is exact and case-sensitive: with TrueValue "Y", the input "Y" gives true,
            // while "y" falls through to the failure branch.
            if (value == batt.TrueValue)
            {
                result = true;
                return true;
            }
            else if (value == batt.Falsevalue || String.IsNullOrEmpty(value))
            {
                // Null or empty input counts as false. With Left padding and the default '0'
                // padding character, a stored "0" trims to an empty string, and this branch still
                // reads it as false.
                result = false;
                return true;
            }
            else
            {
                // The typed Parse passes true and gets a FormatException. TryParse passes false
                // and gets false back, with result left false.
                if (throwException)
                {
                    throw new FormatException(String.Format("value {0} at type{1} could not be parsed as boolean", value, att.GetType()));
                }
                return false;
            }
        }
        #region IFormatter<bool> Members

        string IFormatter<bool>.Format(Boolean obj, FixedSizeMemberAttribute att)
        {
            var batt = att as BooleanFixedSizeMemberAttribute ?? new BooleanFixedSizeMemberAttribute();

            return obj ? batt.TrueValue : batt.Falsevalue;
        }

        bool IFormatter<bool>.Parse(string value, FixedSizeMemberAttribute att)
        {
            Boolean result;
            // The return value can be ignored because passing true makes every failure throw.
            this.Parse(value, att, out result, true);

            return result;
        }

        bool IFormatter<bool>.TryParse(string s, out bool result, FixedSizeMemberAttribute att)
        {
            return this.Parse(s, att, out result, false);
        }

        #endregion

        #region IFormatter Members

        string IFormatter.Format(object obj, FixedSizeMemberAttribute att)
        {
            return ((IFormatter<bool>)this).Format((Boolean)obj, att);
        }

        object IFormatter.Parse(string value, FixedSizeMemberAttribute att)
        {
            return ((IFormatter<bool>)this).Parse(value, att);
        }

        #endregion
    }
}
