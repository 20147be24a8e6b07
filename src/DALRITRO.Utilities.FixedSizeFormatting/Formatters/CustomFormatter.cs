namespace DALRITRO.Utilities.FixedSizeFormatting
{
    /// <summary>
    /// Implements IFormatter to use IFixedSizeCustomFormatter
    /// </summary>
    internal class CustomFormatter : IFormatter
    {

        #region .ctor

        internal CustomFormatter(IFixedSizeCustomFormatter formatter)
        {
            Formatter = formatter;
        }
        #endregion


        #region Internal Properties
        private IFixedSizeCustomFormatter formatter;
        internal IFixedSizeCustomFormatter Formatter
        {
            get { return formatter; }
            set { formatter = value; }
        }



        #region IFormatter Members

        string IFormatter.Format(object obj, FixedSizeMemberAttribute att)
        {
            // The formatter always receives an attribute with the default format filled in where
            // it had none.
            return this.Formatter.Format(obj, WithDefaultFormat(att));
        }

        object IFormatter.Parse(string value, FixedSizeMemberAttribute att)
        {
            return this.Formatter.Parse(value, WithDefaultFormat(att));

        }

        #endregion

        /// <summary>
        /// Gives the attribute the default format string where it sets no format of its own.
        /// </summary>
        /// <param name="att">The att.</param>
        /// <returns>the attribute</returns>
        private FixedSizeMemberAttribute WithDefaultFormat(FixedSizeMemberAttribute att)
        {
            // Modifies the attribute itself rather than a copy, so the default stays on that
            // attribute after this call.
            if (!att.HasFormat)
                att.Format = DefaultFormatString;
            return att;
        }
        #endregion

        #region Public Properties
        private string mDefaultFormatString;

        /// <summary>
        /// Gets or sets the default format string.
        /// </summary>
        /// <value>The default format string.</value>
        public string DefaultFormatString
        {
            get { return mDefaultFormatString; }
            // Null unless set, in which case attributes without a format get a null Format.
            set { mDefaultFormatString = value; }
        }
        #endregion

    }
}
