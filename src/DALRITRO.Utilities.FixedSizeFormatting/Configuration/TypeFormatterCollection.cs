/*
 * Configuration collection of TypeFormatterElement entries, keyed by their TypeFullName attribute,
 * with an indexer that can replace the entry at a position.
 */
using System;
using System.Configuration;

namespace DALRITRO.Utilities.FixedSizeFormatting.Configuration
{
    /// <summary>
    /// A Configuration collection of Type Formatters
    /// </summary>
    public class TypeFormatterCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new TypeFormatterElement();
        }

        protected override Object GetElementKey(ConfigurationElement element)
        {
            // The key is the type's full name as text, so entries are told apart by that string
            // alone and not by a loaded Type.
            return (element as TypeFormatterElement).TypeName;
        }

        /// <summary>
        /// Gets the <see cref="DALRITRO.Utilities.FixedSizeFormatting.Configuration.TypeFormatterElement"/> with the specified index.
        /// </summary>
        /// <value></value>
        public TypeFormatterElement this[int index]
        {
            get { return (TypeFormatterElement)BaseGet(index); }
            set
            {
                // An existing entry at the index is removed before the new one goes in there, so a
                // set keeps the collection's length and order.
                if (BaseGet(index) != null)
                    this.BaseRemoveAt(index);
                this.BaseAdd(index, value);
            }
        }
    }
}
