/*
 * Configuration element for one named group of type formatters. Name is the required key, Default
 * is an optional string that defaults to empty, and Formatters holds the group's Formatter
 * entries. FormatterRegistrar joins each entry's TypeName with this Name to form its lookup key.
 */
using System.Configuration;

namespace DALRITRO.Utilities.FixedSizeFormatting.Configuration
{
    public class FormattingContainer : ConfigurationElement
    {
        [ConfigurationProperty("Name", IsKey = true, IsRequired = true)]
        public string Name
        {
            get { return this["Name"] as string; }
        }

        [ConfigurationProperty("Default", IsKey = false, IsRequired = false, DefaultValue = "")]
        public string DefaultFormatter
        {
            get { return this["Default"] as string; }
        }

        /// <summary>
        /// As the default collection, Formatter, Clear and Remove child elements sit directly
        /// inside the container element.
        /// </summary>
        [ConfigurationProperty("Formatters", IsDefaultCollection = true)]
        [ConfigurationCollection(typeof(TypeFormatterCollection), AddItemName = "Formatter", ClearItemsName = "Clear", RemoveItemName = "Remove")]
        public TypeFormatterCollection Formatters
        {
            get { return this["Formatters"] as TypeFormatterCollection; }
        }

    }
}
