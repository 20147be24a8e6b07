using System;

namespace DALRITRO.Utilities.FixedSizeFormatting
{
    /// <summary>
    /// An attribute with PaddingMode= None. The remaining content of the stream is read as its value
    /// </summary>
    public sealed class PayloadAttribute : FixedSizeMemberAttribute
    {
        #region .ctor and .cctor

        /// <summary>
        /// Initializes a new instance of the <see cref="PayloadAttribute"/> class.
        /// </summary>
        public PayloadAttribute()
        {
            // The assignment goes through the Order override below, which ignores it, so Order
            // stays Int32.MaxValue either way.
            Order = Int32.MaxValue;
            // Int32.MaxValue marks a member with no fixed width: the serializer never pads it and
            // reads everything left in the stream into it.
            Length = Int32.MaxValue;
        }

        #endregion

        #region Public Overrides Properties

        /// <summary>
        /// Gets or sets the padding mode.
        /// </summary>
        /// <value>The padding mode.</value>
        public override PaddingMode PaddingMode
        {
            //forced padding mode to be none.
            get { return PaddingMode.None; }
            // The setter ignores assigned values, so a payload is never padded.
            set { /*do not assign the value*/ }
        }
        /// <summary>
        /// Gets or sets the order.
        /// </summary>
        /// <value>The order.</value>
        public override int Order
        {
            // Pinned to the highest possible order, and the setter below ignores assigned values.
            get { return Int32.MaxValue; }
            set {  }
        }

        #endregion

    }
}
