/*
 * Caches one FixedSizeContractSerializer per type for the life of the process. The serializer is
 * created on first request under a lock, so concurrent callers for the same type share one
 * instance.
 */
using System;
using System.Collections.Generic;

namespace DALRITRO.Utilities.FixedSizeFormatting
{
    /// <summary>
    /// FixedSizeSerializerFactory
    /// </summary>
    static class FixedSizeSerializationFactory
    {
        #region Private Methods

        private static Dictionary<Type, FixedSizeContractSerializer> mSerializers = new Dictionary<Type, FixedSizeContractSerializer>();

        private static object SyncRoot = new object();

        internal static FixedSizeContractSerializer CreateSerializer(Type type)
        {
            FixedSizeContractSerializer serializer;
            lock (SyncRoot)
            {
                if (!mSerializers.TryGetValue(type, out serializer))
                {
                    // Because the instance is shared, an Encoding set on it applies to every later
                    // caller for that type.
                    serializer = new FixedSizeContractSerializer(type);
                    mSerializers.Add(type, serializer);
                }
            }
            return serializer;

        } 
        #endregion
    }
}
