using System.Globalization;
namespace DALRITRO.Utilities.FixedSizeFormatting
{
    /// <summary>
    /// An attribute for numerics
    /// </summary>
    public sealed class NumericFixedSizeMemberAttribute : FixedSizeMemberAttribute
    {
        #region .ctor and .cctor

        /// <summary>
        /// Initializes a new instance of the <see cref="NumericFixedSizeMemberAttribute"/> class.
        /// </summary>
        public NumericFixedSizeMemberAttribute()
        {
            // NumberStyles.Number allows leading and trailing white space, a leading or trailing
            // sign, a decimal point and thousands separators. It does not allow currency symbols
            // or exponents.
            NumberStyles = NumberStyles.Number;
        }
        #endregion

        #region Public Properties

        private NumberStyles mNumberStyles;
        /// <summary>
        /// Gets or sets the number styles.
        /// </summary>
        /// <value>The number styles.</value>
        public NumberStyles NumberStyles
        {
            get { return mNumberStyles; }
            set { mNumberStyles = value; }
        }
        

        #endregion

    }
}
