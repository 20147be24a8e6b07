namespace DALRITRO.Utilities.FixedSizeFormatting
{
    /// <summary>
    /// Attribute For Custom Unsuported Types
    /// </summary>
    public abstract class CustomFixedSizeMemberAttribute : FixedSizeMemberAttribute
    {
        /// <summary>
        /// When overriden Validate gets called before first item is serialized. 
        /// Can be used for type checking and ect.
        /// </summary>
        /// <returns></returns>
        public virtual bool Validate() { return true; }
    }
}
