/*
 * Reads the "FixedSizeFormatting" section from the application configuration and exposes its
 * Containers collection. Entries in that collection are added, cleared and removed with the
 * Container, Clear and Remove element names.
 */
using System.Configuration;

namespace DALRITRO.Utilities.FixedSizeFormatting.Configuration
{
    public class FSConfiguration : ConfigurationSection
    {
        /// <summary>
        /// Gets the configuration.
        /// </summary>
        /// <returns></returns>
        public static FSConfiguration GetConfiguration()
        {
            // The as cast gives null when the section is missing or is declared with another
            // section type, so callers must check the result.
            return ConfigurationManager.GetSection(CONFIG_SECTION_NAME) as FSConfiguration;
        }

        /// <summary>
        /// Configuration Section Name
        /// </summary>
        public const string CONFIG_SECTION_NAME = "FixedSizeFormatting";

        [ConfigurationProperty("Containers", IsRequired = false, IsDefaultCollection = false)]
        [ConfigurationCollection(typeof(FormattingContainers), AddItemName = "Container", ClearItemsName = "Clear", RemoveItemName = "Remove")]
        public FormattingContainers Containers
        {
            get
            {
                return this["Containers"] as FormattingContainers;
            }
        }
    }
}
