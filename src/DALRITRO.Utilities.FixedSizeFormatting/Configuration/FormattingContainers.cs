/*
 * Holds the configured FormattingContainer elements, keyed by each one's Name, and lets code
 * replace the entry at a given position.
 */
using System.Configuration;

namespace DALRITRO.Utilities.FixedSizeFormatting.Configuration
{
    public class FormattingContainers : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new FormattingContainer();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return (element as FormattingContainer).Name;
        }

        public FormattingContainer this[int index]
        {
            get { return (FormattingContainer)BaseGet(index); }
            set
            {
                // Removing the old entry and then inserting at the same index keeps the
                // replacement in the replaced entry's position.
                if (BaseGet(index) != null)
                    this.BaseRemoveAt(index);
                this.BaseAdd(index, value);
            }
        }
    }
}
