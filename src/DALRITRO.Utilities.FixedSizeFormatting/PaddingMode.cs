/*
 * Names three padding choices: None, Left and Right.
 */
namespace DALRITRO.Utilities.FixedSizeFormatting
{
    public enum PaddingMode
    {
        None,
        Left,
        Right
    }
}
