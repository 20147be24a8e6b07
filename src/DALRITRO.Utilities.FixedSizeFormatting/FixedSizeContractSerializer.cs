/*
 * Converts an object of a contract type into one fixed-width record and back, walking the schema's
 * SerializationItems in order. On write, a property is either handed to a nested contract
 * serializer or formatted to text. A nested record is padded as one block when the member has a
 * Length and a padding mode, and simple text is padded to Length; the text is then encoded with
 * Encoding and written. On read, a new instance is filled item by item: each item takes exactly
 * its Length in bytes, a whole nested record, or, for a payload, the rest of the stream. A
 * per-thread list of objects being written stops an object from appearing inside itself.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Threading;

namespace DALRITRO.Utilities.FixedSizeFormatting
{
    /// <summary>
    /// Serializer Class for FixedSizeSerialization
    /// </summary>
    public class FixedSizeContractSerializer
    {
        #region .ctor

        /// <summary>
        /// Built once from the type; its item order fixes the field order for both writing and
        /// reading.
        /// </summary>
        internal FixedSizeSerializationGraph schema;

        internal FixedSizeContractSerializer(Type type)
        {
            schema = new FixedSizeSerializationGraph(type);
            this.Type = type;
        }

        #endregion
        #region Public Properties
        private Type mType;
        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>The type.</value>
        public Type Type
        {
            get { return mType; }
            private set { mType = value; }
        }

        /// <summary>
        /// ASCII by default. The same encoding turns text into bytes on write and bytes back into
        /// text on read, including the text of padded nested records.
        /// </summary>
        private Encoding mEncoding = Encoding.ASCII;
        /// <summary>
        /// Gets or sets character encoding used for serialization
        /// </summary>
        /// <value>The encoding.</value>
        public Encoding Encoding
        {
            get
            {
                return mEncoding;
            }

            set
            {
                mEncoding = value;
            }
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// Each thread has its own list of the objects on its current write path, so concurrent
        /// writes through one cached serializer don't see each other's objects.
        /// </summary>
        private ThreadLocal<List<Object>> mSerializedObject = new ThreadLocal<List<Object>>(() => new List<Object>());

        private void DoSerialization(Stream serializationStream, Object graph, Boolean isRoot)
        {
            // An object already in the list is an ancestor of the current one, and writing it
            // again would recurse without end, so a FixedSizeSerializationException is thrown
            // instead.
            if (this.mSerializedObject.Value.Contains(graph))
            {
                throw new FixedSizeSerializationException("Cyclic Reference Is Not Supported");
            }
            this.mSerializedObject.Value.Add(graph);

            schema.ForEach(sItem => Write(serializationStream, graph, sItem));

            // Removing the object after its write means the same object may still appear twice
            // side by side; only nesting an object inside itself is rejected.
            this.mSerializedObject.Value.Remove(graph);
        }


        /// <summary>
        /// Write ... :D
        /// </summary>
        /// <param name="serializationStream">The serialization stream.</param>
        /// <param name="graph">The graph.</param>
        /// <param name="att">The att.</param>
        private void Write(Stream serializationStream, Object graph, SerializationItem sItem)
        {
            Object value = sItem.PropertyInfo.GetValue(graph, null);
            String s = String.Empty;

            if (sItem.Serializer != null)
            {
                // Example: with Length 10, Left padding and a nested record of 6 characters, the
                // nested text is padded on the left with four padding characters to 10.
                if (IsPaddingRequired(sItem.FixedSizeMemberAttribute))
                {
                    //create a memory stream
                    var mso = new MemoryStream();
                    //serialize graph to memory stream
                    sItem.Serializer.DoSerialization(mso, value, false);
                    //read memory stream as string
                    mso.Position = 0;
                    // The nested bytes are decoded with this serializer's Encoding before padding
                    // and are encoded again with it below.
                    var reader = new StreamReader(mso, mEncoding);
                    s = reader.ReadToEnd();
                    s = ApplyPadding(s, sItem.FixedSizeMemberAttribute);
                }
                else
                {
                    //No Padding Delegate to serializer
                    sItem.Serializer.DoSerialization(serializationStream, value, false);
                }
            }
            else
            {
                s = FormatValue(value, sItem);
            }

            // When the nested serializer wrote straight to the stream, s is still empty and this
            // writes no bytes.
            byte[] bytes = mEncoding.GetBytes(s);
            serializationStream.Write(bytes, 0, bytes.Length);
        }
        /// <summary>
        /// A Length of int.MaxValue (the attribute default), a Length of 0, or PaddingMode.None
        /// each mean the member has no fixed width to pad to.
        /// </summary>
        private Boolean IsPaddingRequired(FixedSizeMemberAttribute att)
        {
            if (att.Length == int.MaxValue || att.Length == 0 || att.PaddingMode == PaddingMode.None)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Gets the length of a record of this contract, its payload left out.
        /// </summary>
        internal Int32 RecordLength
        {
            // Sums the width of each item. A nested member written unpadded adds its serializer's
            // own RecordLength, found recursively, and a payload adds nothing. Every other member
            // adds its Length, so members of 6 and 2 plus a payload give 8.
            get
            {
                Int32 length = 0;
                foreach (SerializationItem sItem in schema)
                {
                    if (sItem.Serializer != null && !IsPaddingRequired(sItem.FixedSizeMemberAttribute))
                        length += sItem.Serializer.RecordLength;
                    else if (!(sItem.FixedSizeMemberAttribute is PayloadAttribute))
                        length += sItem.FixedSizeMemberAttribute.Length;
                }
                return length;
            }
        }

        private String FormatValue(Object value, SerializationItem sItem)
        {
            String s = String.Empty;
            if (sItem.Converter != null)
            {
                s = sItem.Converter(value, sItem.FixedSizeMemberAttribute);
            }
            else
            {
                // A null value with no Converter becomes an empty string, which padding then fills
                // entirely with the padding character.
                s = value != null ? value.ToString() : String.Empty;
            }

            //apply padding
            if (sItem.FixedSizeMemberAttribute.Length > s.Length && sItem.FixedSizeMemberAttribute.Length < int.MaxValue)
            {
                // Padding runs only when the text is shorter than a finite Length. Text longer
                // than Length is written whole, not cut, so the record grows by the difference.
                s = ApplyPadding(s, sItem.FixedSizeMemberAttribute);
            }
            return s;
        }

        /// <summary>
        /// Returns null for a null attribute and treats a null value as empty. PadLeft and PadRight
        /// never shorten text.
        /// </summary>
        private String ApplyPadding(String value, FixedSizeMemberAttribute att)
        {
            if (att == null)
                return null;

            if (value == null)
                value = String.Empty;

            switch (att.PaddingMode)
            {
                case PaddingMode.Left:
                    // Example: "42" with Length 5 and padding char '0' becomes "00042", and Right
                    // padding gives "42000".
                    return value.PadLeft(att.Length, att.PaddingChar);
                case PaddingMode.Right:
                    return value.PadRight(att.Length, att.PaddingChar);
                case PaddingMode.None:
                    break;
                default:
                    break;
            }

            return value;
        }
        #endregion
        #region Deserialize


        private Object DoDeSerialization(Stream serializationStream, Boolean isRoot)
        {
            // The type needs a public parameterless constructor, since Activator.CreateInstance
            // builds the instance that the items then fill in schema order.
            Object value = Activator.CreateInstance(this.Type);
            foreach (SerializationItem sitem in schema)
            {
                Read(serializationStream, value, sitem);
            }
            return value;
        }

        /// <summary>
        ///  ... :D
        /// </summary>
        /// <param name="serializationStream">The serialization stream.</param>
        /// <param name="graph">The graph.</param>
        /// <param name="att">The att.</param>
        /// <returns></returns>
        private void Read(Stream serializationStream, Object graph, SerializationItem sItem)
        {
            //declare return value
            Object value;

            // An unpadded nested member has no fixed block of its own, so its serializer reads its
            // record straight from the shared stream, taking its own items' widths.
            if (sItem.Serializer != null && !IsPaddingRequired(sItem.FixedSizeMemberAttribute))
            {
                //this is complex read it with serializerInside
                value = sItem.Serializer.Deserialize(serializationStream);
                sItem.PropertyInfo.SetValue(graph, value, null);
            }
            else
            {
                if (sItem.FixedSizeMemberAttribute is PayloadAttribute)
                {
                    // Everything left in the stream is read as text and assigned as a string, so
                    // the property must accept a string and nothing after it can be read.
                    StreamReader s = new StreamReader(serializationStream);
                    String obj = s.ReadToEnd();
                    sItem.PropertyInfo.SetValue(graph, obj, null);



                }
                else
                {
                    //this is a simple property ready it as string
                    //simple read
                    byte[] data = new byte[sItem.FixedSizeMemberAttribute.Length];
                    // With false, ReadAtLeast returns a smaller count at the end of the stream
                    // instead of throwing, and the length check below turns that into
                    // InvalidLengthFixedSizeException.
                    var read = serializationStream.ReadAtLeast(data, data.Length, false);

                    if (read == sItem.FixedSizeMemberAttribute.Length)
                    {
                        //a padded complex member is read as a block, then with its serializer from where its record starts
                        if (sItem.Serializer != null)
                        {
                            // With Left padding the nested record sits at the end of the block:
                            // Length 10 and a nested RecordLength of 6 give a start of 4, so bytes
                            // 4 to 9 are read. With Right padding the record starts at 0.
                            var start = sItem.FixedSizeMemberAttribute.PaddingMode == PaddingMode.Left ? data.Length - sItem.Serializer.RecordLength : 0;
                            value = sItem.Serializer.Deserialize(new MemoryStream(data, start, data.Length - start));
                        }
                        else
                        {
                            // The block is decoded with Encoding, and ReadValue then removes the
                            // padding and applies the ReConverter.
                            var s = mEncoding.GetString(data);
                            value = ReadValue(s, sItem);
                        }
                        sItem.PropertyInfo.SetValue(graph, value, null);
                    }
                    else
                    {
                        throw new InvalidLengthFixedSizeException();
                    }
                }
            }
        }

        /// <summary>
        /// Strips the padding character from the padded side only; PaddingMode.None returns the
        /// text unchanged.
        /// </summary>
        private String RemovePadding(String value, FixedSizeMemberAttribute att)
        {
            if (att.PaddingMode == PaddingMode.None)
                return value;

            String retValue;

            if (att.PaddingMode == PaddingMode.Left)
            {
                // Example: with '0', "00042" becomes "42", and a value made only of padding, such
                // as "00000", becomes empty.
                retValue = value.TrimStart(att.PaddingChar);
                if (retValue.Length > att.Length)
                {
                    return value.Substring(att.Length);
                }
                else
                {
                    return retValue;
                }
            }
            else
            {
                retValue = value.TrimEnd(att.PaddingChar);
                if (retValue.Length > att.Length)
                {
                    return value.Substring(value.Length - att.Length, att.Length);
                }
                else
                {
                    return retValue;
                }
            }
        }

        private Object ReadValue(String s, SerializationItem sItem)
        {
            //revmove any padding
            s = RemovePadding(s, sItem.FixedSizeMemberAttribute);

            if (sItem.ReConverter != null)
            {
                return sItem.ReConverter(s, sItem.FixedSizeMemberAttribute);
            }
            else
            {
                return s;
            }
        } 
        #endregion

        /// <summary>
        /// Deserializes the specified serialization stream.
        /// </summary>
        /// <param name="serializationStream">The serialization stream.</param>
        /// <returns></returns>
        public object Deserialize(Stream serializationStream)
        {
            this.mSerializedObject.Value = new List<object>();
            return DoDeSerialization(serializationStream, true);
        }

        /// <summary>
        /// Serializes the specified serialization stream.
        /// </summary>
        /// <param name="serializationStream">The serialization stream.</param>
        /// <param name="graph">The graph.</param>
        public void Serialize(Stream serializationStream, object graph)
        {
            // Replacing the per-thread list at the root drops any objects left over from a write
            // that threw midway, so the cycle check starts empty.
            this.mSerializedObject.Value = new List<object>();
            DoSerialization(serializationStream, graph, true);
        }


        /// <summary>
        /// Serializes the specified serialization stream.
        /// Type Specific Serialization
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="serializationStream">The serialization stream.</param>
        /// <param name="graph">The graph.</param>
        public static void Serialize<T>(Stream serializationStream, T graph) where T:class
        {
            // Uses the factory's cached serializer for T, so that shared instance's Encoding
            // applies.
            FixedSizeSerializationFactory.CreateSerializer(typeof(T)).Serialize(serializationStream, graph);
        }
    
        /// <summary>
        /// Deserializes the specified serialization stream.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="serializationStream">The serialization stream.</param>
        /// <returns></returns>
        public static T Deserialize<T>(Stream serializationStream) where T : class
        {
            return FixedSizeSerializationFactory.CreateSerializer(typeof(T)).Deserialize(serializationStream) as T;
        }
    }
}
