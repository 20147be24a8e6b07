using System;

namespace DALRITRO.Utilities.FixedSizeFormatting
{
    /// <summary>
    /// Base type for every failure raised by fixed-size serialization, so callers can catch this
    /// one type.
    /// </summary>
    public class FixedSizeSerializationException : ApplicationException
    {
        public FixedSizeSerializationException()
            : this("unknown error has been thrown in the serialization process")
        {

        }
        public FixedSizeSerializationException(string message)
            : base(message)
        {

        }
    }

    /// <summary>
    /// Expcetion thrown when input stream dosnt match the lenth
    /// in the defintion of the fixed size Contract.
    /// </summary>
    public class InvalidLengthFixedSizeException : FixedSizeSerializationException
    {
        public InvalidLengthFixedSizeException()
            : base("The lenth of the stream doesn't match the langth required for the object.")
        { }
    }

    //This Exception is Thrown when a type is being serialized but doesnt
    //have the FixedSizeContractAttribute
    public class InvalidFixedSizeContractException : FixedSizeSerializationException
    {
        public Type Type { get; set; }
        
        /// <summary>
        /// The message is empty, so Type is the only detail carried.
        /// </summary>
        public InvalidFixedSizeContractException(Type type)
            : this(type,String.Empty)
        { }
        public InvalidFixedSizeContractException(Type type,string message)
            : base(message)
        { 
            Type = type;
        }
    }
    //This Exception is thrown when the attribute found on a property
    //is not valid, could indicate it's a programmers error 
    public class InvalidFixedSizeMemberAttribute : FixedSizeSerializationException
    {
        /// <summary>
        /// This holds whatever identifier the thrower passes: a validation result key, or the
        /// attribute's ToString text.
        /// </summary>
        public string PropertyName { get; private set; }

        public InvalidFixedSizeMemberAttribute(string property, string message)
            : base(message)
        {
            PropertyName = property;
        }
    }
}
