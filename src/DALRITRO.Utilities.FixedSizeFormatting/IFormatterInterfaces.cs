/*
 * Declares the formatting contracts. The public IFixedSizeCustomFormatter is what configured
 * formatter types implement, and FormatterRegistrar wraps them in CustomFormatter. The internal
 * IFormatter Format and Parse methods become the converter delegates.
 */
namespace DALRITRO.Utilities.FixedSizeFormatting
{
    public interface IFixedSizeCustomFormatter
    {
        string Format(object obj, FixedSizeMemberAttribute att);
        object Parse(string value, FixedSizeMemberAttribute att);
    }

    internal interface IFormatter
    {
        string Format(object obj, FixedSizeMemberAttribute att);
        object Parse(string value, FixedSizeMemberAttribute att);
    }

    internal interface IFormatter<T> : IFormatter
    {
        string Format(T obj, FixedSizeMemberAttribute att);
        T Parse(string value, FixedSizeMemberAttribute att);
        bool TryParse(string s, out T result, FixedSizeMemberAttribute att);
    }
}
