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
            if (!mSerializers.TryGetValue(type, out serializer))
            {
                serializer = new FixedSizeContractSerializer(type);
                lock (SyncRoot)
                {
                    if (!mSerializers.ContainsKey(type))
                    {
                        mSerializers.Add(type, serializer);
                    }
                }
            }
            return serializer;

        } 
        #endregion
    }
}
