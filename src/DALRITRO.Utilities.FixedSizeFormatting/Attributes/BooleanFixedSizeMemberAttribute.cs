using System;

namespace DALRITRO.Utilities.FixedSizeFormatting
{
    /// <summary>
    /// A bolian Attribute. Supports formatting
    /// </summary>
    public sealed class BooleanFixedSizeMemberAttribute : FixedSizeMemberAttribute
    {

        #region .ctor and .cctor
        /// <summary>
        /// Initializes a new instance of the <see cref="BooleanFixedSizeMemberAttribute"/> class.
        /// </summary>
        public BooleanFixedSizeMemberAttribute()
        {
            TrueValue = DEFAULT_TRUE_VALUE;
            Falsevalue = DEFAULT_FALSE_VALUE;
        }
        #endregion

        #region Public Properties

        public String TrueValue { get; set; }
        public String Falsevalue { get; set; }
        public override int Length
        {
            get
            {
                // The width comes from TrueValue alone, so the default "1"/"0" pair gives a width
                // of 1.
                return TrueValue.Length;
            }
            // Assignments are discarded, so a Length given on this attribute has no effect.
            set
            {
                //do not set
            }
        }

        public const String DEFAULT_FALSE_VALUE = "0";
        public const String DEFAULT_TRUE_VALUE = "1";
        #endregion

    }
}
