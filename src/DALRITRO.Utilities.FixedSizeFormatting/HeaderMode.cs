namespace DALRITRO.Utilities.FixedSizeFormatting
{
    /// <summary>
    /// Enum available to use when using header 
    /// </summary>
    public enum HeaderMode
    {
        /// <summary>
        /// Value zero, so an unset HeaderMode field is FirstLine.
        /// </summary>
        FirstLine,
        SeperateFile
    }
}
