/*
 * Describes one serialized property of a contract type: its PropertyInfo and its
 * FixedSizeMemberAttribute. It also holds either a nested FixedSizeContractSerializer, for a
 * property whose value is itself a contract, or a pair of delegates that turn a simple value into
 * text and back. FixedSizeContractSerializer reads these fields for each item in schema order, on
 * both write and read.
 */
using System;
using System.Reflection;

namespace DALRITRO.Utilities.FixedSizeFormatting
{
    internal class SerializationItem
    {
        internal SerializationItem(Type serializationType, PropertyInfo propertyInfo,
            FixedSizeMemberAttribute attribute, FixedSizeContractSerializer serializer)
        {
            this.FixedSizeMemberAttribute = attribute;
            this.PropertyInfo = propertyInfo;
            this.SerializationType = serializationType;
            this.Serializer = serializer;
        }
        /// <summary>
        /// The three-argument form leaves Serializer null, which marks the property as a simple
        /// value written and read through Converter and ReConverter.
        /// </summary>
        internal SerializationItem(Type serializationType, PropertyInfo propertyInfo,
            FixedSizeMemberAttribute attribute)
            : this(serializationType, propertyInfo, attribute, null) { }

        #region Internal Properties

        private PropertyInfo mPropertyInfo;
        internal PropertyInfo PropertyInfo
        {
            get { return mPropertyInfo; }
            private set { mPropertyInfo = value; }
        }

        private Type mSerializationType;
        internal Type SerializationType
        {
            get { return mSerializationType; }
            private set { mSerializationType = value; }
        }

        private FixedSizeMemberAttribute mFixedSizeMemberAttribute;
        internal FixedSizeMemberAttribute FixedSizeMemberAttribute
        {
            get { return mFixedSizeMemberAttribute; }
            private set { mFixedSizeMemberAttribute = value; }
        }

        private FixedSizeContractSerializer mSerializer;
        internal FixedSizeContractSerializer Serializer
        {
            get { return mSerializer; }
            private set { mSerializer = value; }
        }

        /// <summary>
        /// When this is null, the value is written with ToString, or as an empty string when the
        /// value is null.
        /// </summary>
        private Func<object, FixedSizeMemberAttribute, String> converter;
        /// <summary>
        /// Gets or sets the Formatter.
        /// </summary>
        /// <value>The Formatter.</value>
        internal Func<object, FixedSizeMemberAttribute, String> Converter
        {
            get { return converter; }
            set { converter = value; }
        }

        /// <summary>
        /// When this is null, the text left after padding removal is assigned to the property as a
        /// string, so the property must accept a string.
        /// </summary>
        private Func<String, FixedSizeMemberAttribute, object> reconverter;
        /// <summary>
        /// Gets or sets the reconverter.
        /// </summary>
        /// <value>The reconverter.</value>
        internal Func<String, FixedSizeMemberAttribute, object> ReConverter
        {
            get { return reconverter; }
            set { reconverter = value; }
        }

        #endregion

    }
}
