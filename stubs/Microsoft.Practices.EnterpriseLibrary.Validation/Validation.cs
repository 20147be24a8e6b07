// Stand-in for Enterprise Library's Validation Application Block, which no package registry here serves.
// It holds only the members that DALRITRO.Utilities.FixedSizeFormatting calls, and does their work:
// a validator checks the RangeValidator attributes on the public properties of its type.
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace Microsoft.Practices.EnterpriseLibrary.Validation
{
    /// <summary>
    /// Creates validators for types whose properties carry validator attributes.
    /// </summary>
    public static class ValidationFactory
    {
        public static Validator<T> CreateValidator<T>()
        {
            return new Validator<T>();
        }
    }

    /// <summary>
    /// Validates the public properties of T against their RangeValidator attributes.
    /// </summary>
    public class Validator<T>
    {
        public void Validate(T target, ValidationResults results)
        {
            foreach (var property in typeof(T).GetProperties())
            {
                foreach (RangeValidatorAttribute range in property.GetCustomAttributes(typeof(RangeValidatorAttribute), true))
                {
                    int value = (int)property.GetValue(target, null);
                    if (!range.IsInRange(value))
                    {
                        results.Add(new ValidationResult(property.Name,
                            String.Format("The value {0} of {1} is out of its range.", value, property.Name)));
                    }
                }
            }
        }
    }

    /// <summary>
    /// The results of a validation, one for each value that failed.
    /// </summary>
    public class ValidationResults : IEnumerable<ValidationResult>
    {
        private List<ValidationResult> mResults = new List<ValidationResult>();

        internal void Add(ValidationResult result)
        {
            mResults.Add(result);
        }

        public IEnumerator<ValidationResult> GetEnumerator()
        {
            return mResults.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// One failed validation: the property's name and what is wrong with it.
    /// </summary>
    public class ValidationResult
    {
        internal ValidationResult(string key, string message)
        {
            Key = key;
            Message = message;
        }

        public string Key { get; private set; }
        public string Message { get; private set; }
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Validation.Validators
{
    /// <summary>
    /// How a bound of a range is applied.
    /// </summary>
    public enum RangeBoundaryType
    {
        Ignore,
        Inclusive,
        Exclusive
    }

    /// <summary>
    /// Declares the range that a property's value must lie in.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public sealed class RangeValidatorAttribute : Attribute
    {
        private int mLowerBound;
        private RangeBoundaryType mLowerBoundType;
        private int mUpperBound;
        private RangeBoundaryType mUpperBoundType;

        public RangeValidatorAttribute(int lowerBound, RangeBoundaryType lowerBoundType, int upperBound, RangeBoundaryType upperBoundType)
        {
            mLowerBound = lowerBound;
            mLowerBoundType = lowerBoundType;
            mUpperBound = upperBound;
            mUpperBoundType = upperBoundType;
        }

        internal bool IsInRange(int value)
        {
            return IsWithin(mLowerBound.CompareTo(value), mLowerBoundType)
                && IsWithin(value.CompareTo(mUpperBound), mUpperBoundType);
        }

        /// <summary>
        /// Whether a comparison of the bound side against the value side keeps the value in range.
        /// </summary>
        private static bool IsWithin(int comparison, RangeBoundaryType type)
        {
            switch (type)
            {
                case RangeBoundaryType.Inclusive:
                    return comparison <= 0;
                case RangeBoundaryType.Exclusive:
                    return comparison < 0;
                default:
                    return true;
            }
        }
    }
}
