/*
 * Keeps one registry of formatters, filled when the class is first used: a default formatter,
 * built-in ones for Int32, Int64, Boolean, Guid and DateTime, then any formatters listed in
 * configuration. FixedSizeSerializationGraph asks it for Format and Parse delegates per property
 * type and formatter name. Lookup falls back from a type-plus-name key, to the type name alone, to
 * the default formatter.
 */
using System;
using System.Collections.Generic;
using DALRITRO.Utilities.FixedSizeFormatting.Configuration;

namespace DALRITRO.Utilities.FixedSizeFormatting
{
    internal static class FormatterRegistrar
    {
        //holds formatter instances, or converter instances
        private static Dictionary<string, IFormatter> formatters;

        static FormatterRegistrar()
        {
            formatters = new Dictionary<string, IFormatter>();
            // The default entry is keyed by the formatter name constant, not a type name, and is
            // the last resort in GetFormatter.
            formatters.Add(FixedSizeMemberAttribute.DEFAULT_FORMATTER_NAME, new DefaultFormatter());
            formatters.Add(typeof(Int32).FullName, new DefaultInt32Formatter());
            formatters.Add(typeof(Int64).FullName, new DefaultInt64Formatter());
            formatters.Add(typeof(Boolean).FullName, new DefaultBooleanFormatter());
            formatters.Add(typeof(Guid).FullName, new DefaultGuidFormatter());
            formatters.Add(typeof(DateTime).FullName, new DefaultDateTimeFormatter());
            // Runs after the built-ins are added; a configured key equal to an existing key makes
            // Dictionary.Add throw, which fails the static constructor.
            LoadConfiguration();
        }

        #region Configured Types Handling
        private static void LoadConfiguration()
        {
            var formattingConfig = FSConfiguration.GetConfiguration();
            if (formattingConfig == null)
                return; //nothing configured
            foreach (FormattingContainer container in formattingConfig.Containers)
            {
                foreach (TypeFormatterElement customFormatter in container.Formatters)
                {
                    // An entry whose type does not implement IFixedSizeCustomFormatter yields null
                    // from the as cast and is skipped.
                    var cf = CreateCustomFormatter(customFormatter.FormatWith);
                    if (cf != null)
                    {
                        var tf = new CustomFormatter(cf)
                        {
                            DefaultFormatString = customFormatter.DefaultFormatString
                        };
                        // The key is TypeName followed directly by the container Name, the same
                        // form GetFormatter builds from a type's full name and formatter name.
                        formatters.Add(customFormatter.TypeName + container.Name, tf);
                    }
                }
            }
        }
        private static IFixedSizeCustomFormatter CreateCustomFormatter(string typename)
        {
            // Type.GetType returns null for an unresolved name, and Activator.CreateInstance then
            // throws, stopping configuration loading.
            var type = Type.GetType(typename);
            return Activator.CreateInstance(type) as IFixedSizeCustomFormatter;
        }
        #endregion

        #region Get Convertes/Formatters
        private static IFormatter GetFormatter(Type type, string formatterName)
        {
            var typeName = type.FullName;

            //Look for custom type with a custom formatter name
            if (formatterName != FixedSizeMemberAttribute.DEFAULT_FORMATTER_NAME)
            {
                // For example, Int32 with formatter name "X" looks up "System.Int32X" first; a
                // null name adds nothing, so the key is just the full type name.
                typeName = type.FullName + (formatterName ?? String.Empty);
            }
            IFormatter customCF;
            if (formatters.TryGetValue(typeName, out customCF))
            {
                return customCF;
            }

            //Look for a custome typed with no formatter name
            if (formatters.TryGetValue(type.FullName, out customCF))
            {
                return customCF;
            }

            //If we got to here so we didnt find anything, return default formatter
            return formatters[FixedSizeMemberAttribute.DEFAULT_FORMATTER_NAME];
        }

        internal static Func<object,FixedSizeMemberAttribute,string> CreateToStringConverter(Type type, string formaterName)
        {
            // The formatter is resolved once here, and the returned delegate stays bound to that
            // instance.
            return GetFormatter(type, formaterName).Format;
        }

        internal static Func<string,FixedSizeMemberAttribute,object> CreateFromStringConverter(Type type, string formaterName)
        {
            return GetFormatter(type, formaterName).Parse;
        }

        #endregion
    }
}
