using System;

namespace DALRITRO.Utilities.FixedSizeFormatting
{
    /// <summary>
    /// Documents the Serializable Class
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class FixedSizeContractAttribute : Attribute
    {
        /// <summary>
        /// Gets or sets the padding mode.
        /// </summary>
        /// <value>The padding mode.</value>
        public PaddingMode PaddingMode { get; set; }
    }
}
