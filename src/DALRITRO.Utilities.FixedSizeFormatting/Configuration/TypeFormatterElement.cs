using System;
using System.Configuration;

namespace DALRITRO.Utilities.FixedSizeFormatting.Configuration
{
    /// <summary>
    /// TypeFormatter Element
    /// </summary>
    public class TypeFormatterElement : ConfigurationElement
    {
        /// <summary>
        /// Gets the name of the type.
        /// </summary>
        /// <value>The name of the type.</value>
        [ConfigurationProperty("TypeFullName", IsRequired = true, IsKey = true)]
        public String TypeName
        {
            get
            {
                // The configuration file must use the attribute name "TypeFullName", not the
                // property name TypeName.
                return this["TypeFullName"] as String;
            }
        }

        /// <summary>
        /// Gets the format with.
        /// </summary>
        /// <value>The format with.</value>
        [ConfigurationProperty("FormatWith", IsRequired = true, IsKey = false)]
        public String FormatWith
        {
            get
            {
                // FormatWith is marked required, so an element without it does not satisfy this
                // configuration property.
                return this["FormatWith"] as String;
            }
        }
        /// <summary>
        /// Gets the default format string.
        /// </summary>
        /// <value>The default format string.</value>
        [ConfigurationProperty("DefaultFormatString", IsRequired = false, IsKey = false)]
        public String DefaultFormatString
        {
            get
            {
                return this["DefaultFormatString"] as String;
            }
        }
    }
}
