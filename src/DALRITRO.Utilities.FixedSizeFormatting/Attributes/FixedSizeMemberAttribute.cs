using System;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;


namespace DALRITRO.Utilities.FixedSizeFormatting
{
    /// <summary>
    /// Defines the behavior of cell while Sterilization.
    /// An attribute will be requiered on each propery which want to serialize
    /// </summary>
    /// <remarks>
    /// Can't be modifidied or overridden.
    /// </remarks>
    /// <see cref=" FixedSizeContractAttribute" />
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false) ]
    public class FixedSizeMemberAttribute : Attribute
    {
        /// <summary>
        /// '0'
        /// </summary>
        public const char DEFAULT_PADDING_CHARACTER = '0';
        public const int MAXIMUM_ELEMENT_NAME_LENGTH = 20;
        public const int MINIMUM_ELEMENT_NAME_LENGTH = 2;
        public const string DEFAULT_FORMATTER_NAME = "Default";

        #region .ctor and .cctor

        /// <summary>
        /// Initializes a new instance of the <see cref="FixedSizeMemberAttribute"/> class.
        /// </summary>
        public FixedSizeMemberAttribute()
        {
            // Order and Length default to Int32.MaxValue. Their range validators ignore the upper
            // bound and check only the lower one (0 for Order, 1 for Length), so these defaults
            // still pass.
            Order = Int32.MaxValue;
            Length = Int32.MaxValue; 
            // Member padding starts as Left. It does not take its value from the PaddingMode on
            // FixedSizeContractAttribute.
            PaddingMode = PaddingMode.Left;
            PaddingChar = DEFAULT_PADDING_CHARACTER;
            // Every member carries a formatter name, which is DEFAULT_FORMATTER_NAME unless the
            // attribute sets one.
            FormatterName = DEFAULT_FORMATTER_NAME;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Defaults to false because the constructor never sets it.
        /// </summary>
        private bool mInhiritPaddingChar;

        /// <summary>
        /// Gets or sets a value indicating whether [inhirit padding char].
        /// </summary>
        /// <value><c>true</c> if [inhirit padding char]; otherwise, <c>false</c>.</value>
        public bool InhiritPaddingChar
        {
            get { return mInhiritPaddingChar; }
            set { mInhiritPaddingChar = value; }
        }

        /// <summary>
        /// Null by default because the constructor never sets it.
        /// </summary>
        private string mRemoveCharacters;
        /// <summary>
        /// Gets or sets the remove characters.
        /// </summary>
        /// <value>The remove characters.</value>
        public string RemoveCharacters
        {
            get { return this.mRemoveCharacters; }
            set { this.mRemoveCharacters = value; }
        }
        
        /// <summary>
        /// Gets or sets the order. -1 is not for serialization
        /// </summary>
        /// <value>The order.</value>
        [RangeValidator(0, RangeBoundaryType.Inclusive, Int32.MaxValue-1 , RangeBoundaryType.Ignore)]
        public virtual int Order { get; set; }
        /// <summary>
        /// Gets or sets the length.
        /// </summary>
        /// <value>The length.</value>
        [RangeValidator(1, RangeBoundaryType.Inclusive, Int32.MaxValue, RangeBoundaryType.Ignore)]
        public virtual int Length { get; set; }
        /// <summary>
        /// Gets or sets the padding char.
        /// </summary>
        /// <value>The padding char.</value>
        public Char PaddingChar { get; set; }
        /// <summary>
        /// Gets or sets the padding mode.
        /// </summary>
        /// <value>The padding mode.</value>
        public virtual PaddingMode PaddingMode { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is required.
        /// </summary>
        /// <value><c>true</c> if this instance is required; otherwise, <c>false</c>.</value>
        public virtual bool IsRequired { get; set; }
        /// <summary>
        /// Gets or sets the format.
        /// </summary>
        /// <value>The format.</value>
        public String Format { get; set; }

        /// <summary>
        /// Both null and "" count as having no format.
        /// </summary>
        internal Boolean HasFormat { get { return !String.IsNullOrEmpty(Format); } }

        public String FormatterName { get; set; }
        #endregion


    }
}
