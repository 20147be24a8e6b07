/*
 * Turns a type marked with FixedSizeContractAttribute into an ordered list of SerializationItem
 * entries, one for each public property that carries a FixedSizeMemberAttribute. The constructor
 * checks the marker, then BuildSchema walks the properties and validates each attribute. AddItem
 * then either binds string converters from FormatterRegistrar for value types and strings, or
 * nests a FixedSizeContractSerializer for any other property type. The list is finally sorted so
 * base-class members come first and each class's members follow their Order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Practices.EnterpriseLibrary.Validation;

namespace DALRITRO.Utilities.FixedSizeFormatting
{
    /// <summary>
    /// Creates a schema from a type.
    /// </summary>
    internal class FixedSizeSerializationGraph : List<SerializationItem>
    {
        #region private members
        private const string ERROR_MESSAGE_OBJECT_NOT_MARKED =
            "Type is not marked as FixedSizeContract";
        private const string ERROR_MESSAGE_NO_FIXEDSIZE_MEMBERS =
            "Type doesnt have Fixed Size serialization members";

        /// <summary>
        /// Built once and shared by every graph; it checks the validation rules declared on
        /// FixedSizeMemberAttribute.
        /// </summary>
        private static Validator<FixedSizeMemberAttribute> validator =
            ValidationFactory.CreateValidator<FixedSizeMemberAttribute>(); 
        
        private Type mType = null;

        #endregion

        #region ctor
        public FixedSizeSerializationGraph(Type type)
        {
            // Throws InvalidFixedSizeContractException before any property is examined if the type
            // lacks the marker.
            CheckHasFixedSizeContractAttribute(type, true);
            mType = type;
            BuildSchema();
            // A marked type whose properties yield no items is rejected here instead of producing
            // an empty schema.
            if (Count == 0)
            {
                throw new FixedSizeSerializationException(ERROR_MESSAGE_NO_FIXEDSIZE_MEMBERS);
            }
        }
        #endregion

        #region Private Methods
        private bool CheckHasFixedSizeContractAttribute(Type type, bool throwException)
        {
            // Passing false checks only attributes declared on the type itself, so a marker on a
            // base class does not count for a derived one.
            var marked = type.GetCustomAttributes(typeof(FixedSizeContractAttribute), false).Length > 0;
            if (!marked && throwException)
                throw new InvalidFixedSizeContractException(type, ERROR_MESSAGE_OBJECT_NOT_MARKED);
            return marked;
        }
        private bool CheckHasFixedSizeContractAttribute(Type type)
        {
            return CheckHasFixedSizeContractAttribute(type, false);
        }

        private void BuildSchema()
        {
            List<string> loadedInheritedTypes = new List<string>();
            // GetProperties includes inherited public properties, so the declaring type of each
            // one must be checked separately.
            var properties = mType.GetProperties();
            foreach (var propInfo in properties)
            {
                // Declaring types already found to lack the marker are remembered by name, so
                // their remaining properties skip the reflection check.
                if (loadedInheritedTypes.Contains(propInfo.DeclaringType.ToString()))
                    continue;
                // Properties declared by unmarked classes in the hierarchy are ignored even if
                // they carry member attributes.
                if (!CheckHasFixedSizeContractAttribute(propInfo.DeclaringType))
                {
                    loadedInheritedTypes.Add(propInfo.DeclaringType.ToString());
                    continue;
                }
                // Only the first FixedSizeMemberAttribute found on a property is used; properties
                // without one are skipped.
                var attObjs = propInfo.GetCustomAttributes(typeof(FixedSizeMemberAttribute), false) as FixedSizeMemberAttribute[];
                if (attObjs.Length == 0)
                    continue;
                var attObj = attObjs[0];
                // Validation happens before AddItem, so an invalid attribute throws and stops the
                // whole schema build.
                ValidateAttribute(attObj);
                AddItem(propInfo, attObj);
            }

            // Reflection order is not relied on; the comparer puts base-class items before derived
            // ones and orders items within a class by Order.
            Sort(new SerializationItemComparer());
        }

        /// <summary>
        /// Validate the attribute that is given in the input.
        /// It validates by the standart Enterprise Validation Framework means,
        /// then, for custom attributes, by the user defined Validation.
        /// If either fails, it throw's an exception
        /// </summary>
        /// <param name="attribute">the instance of the attribute object rto validate</param>
        private void ValidateAttribute(FixedSizeMemberAttribute attribute)
        {
            ValidationResults results = new ValidationResults();
            validator.Validate(attribute,results);
            // Any result throws, so only the first validation failure is reported, with its key
            // used as the property name.
            foreach (var res in results)
            {
                throw new InvalidFixedSizeMemberAttribute(
                    res.Key,
                    res.Message);
            }   
            // Custom attributes also run their own Validate after the standard rules have passed.
            if (attribute is CustomFixedSizeMemberAttribute)
            {
                var valid = (attribute as CustomFixedSizeMemberAttribute).Validate();
                if (!valid)
                {
                    throw new InvalidFixedSizeMemberAttribute(attribute.ToString(), "Custom attribute Validation Failed");
                }
            }
        }

        private void AddItem(PropertyInfo info, FixedSizeMemberAttribute attribute)
        {
            SerializationItem item;
            // Value types and strings are formatted as single fields; any other type is treated as
            // a nested fixed-size contract.
            if (info.PropertyType.IsValueType ||
                info.PropertyType == typeof(string))
            {
                item = new SerializationItem(info.DeclaringType, info, attribute);
                // Both delegates come from the same formatter lookup, so formatting and parsing
                // use the same formatter for this type and FormatterName.
                item.Converter = FormatterRegistrar.CreateToStringConverter(info.PropertyType, attribute.FormatterName);
                item.ReConverter = FormatterRegistrar.CreateFromStringConverter(info.PropertyType, attribute.FormatterName);
                Add(item);
            }
            else
            {
                FixedSizeContractSerializer serializer;
                // The nested serializer is built directly here, and the padding character on each
                // of its items' attributes is overwritten with this member's.
                if (attribute.InhiritPaddingChar)
                {
                    serializer = new FixedSizeContractSerializer(info.PropertyType);
                    foreach (var si in serializer.schema)
                    {
                        si.FixedSizeMemberAttribute.PaddingChar = attribute.PaddingChar;
                    }
                }
                else
                {
                    // Without padding inheritance the nested serializer comes from
                    // FixedSizeSerializationFactory.
                    serializer = FixedSizeSerializationFactory.CreateSerializer(info.PropertyType);
                }

                Add(
                    new SerializationItem(
                        info.DeclaringType, info, attribute,
                        serializer));
            }
        } 
        #endregion

    }
}
