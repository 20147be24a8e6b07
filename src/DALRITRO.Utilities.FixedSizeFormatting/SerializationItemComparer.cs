/*
 * Orders schema items so that items declared by a base class sort before items of a derived class.
 * Items declared by the same class are sorted by ascending Order.
 */
using System.Collections.Generic;

namespace DALRITRO.Utilities.FixedSizeFormatting
{
    internal class SerializationItemComparer : IComparer<SerializationItem>
    {

        #region IComparer<SerializationItem> Members

        public int Compare(SerializationItem x, SerializationItem y)
        {
            // Equal Order values within one class compare as 0, so List.Sort may leave them in any
            // order.
            if (x.SerializationType == y.SerializationType)
            {
                if (x.FixedSizeMemberAttribute.Order == y.FixedSizeMemberAttribute.Order)
                    return 0;
                else
                    return (x.FixedSizeMemberAttribute.Order > y.FixedSizeMemberAttribute.Order ? 1 : -1);
            }
            else
            {
                // A subclass item returns 1 and sorts after the base-class item; otherwise -1 puts
                // x first.
                return x.SerializationType.IsSubclassOf(y.SerializationType) ? 1 : -1;
            }
        }

        #endregion
    }
}
