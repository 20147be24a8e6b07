/*
 * Checks of FixedSizeContractSerializer: the exact text of a record, reading through a stream that
 * returns one byte a call, one object serialized by many threads at once, base-class members
 * written before derived ones, and the exceptions for invalid contracts and short input. Serialize
 * and Deserialize are the ASCII helpers that FormattingTests uses as well.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Text;
using Xunit;

namespace DALRITRO.Utilities.FixedSizeFormatting.Tests
{
    [FixedSizeContract]
    public class City
    {
        [FixedSizeMember(Order = 0, Length = 3)]
        public int Id { get; set; }

        /// <summary>
        /// Right padding turns Rome into Rome plus a space, and the trailing space is gone again
        /// when read.
        /// </summary>
        [FixedSizeMember(Order = 1, Length = 5, PaddingChar = ' ', PaddingMode = PaddingMode.Right)]
        public string Name { get; set; }
    }

    [FixedSizeContract]
    public class Capital : City
    {
        /// <summary>
        /// Rank has Order 0 like City.Id yet is written after the base members, so Order counts
        /// within each class and base members go first.
        /// </summary>
        [FixedSizeMember(Order = 0, Length = 2)]
        public int Rank { get; set; }
    }

    public class NotAContract
    {
        [FixedSizeMember(Order = 0, Length = 1)]
        public int A { get; set; }
    }

    [FixedSizeContract]
    public class NoMembers
    {
        /// <summary>
        /// Marked as a contract, but no property carries a member attribute.
        /// </summary>
        public int A { get; set; }
    }

    [FixedSizeContract]
    public class NegativeOrder
    {
        [FixedSizeMember(Order = -1, Length = 1)]
        public int A { get; set; }
    }

    [FixedSizeContract]
    public class ZeroLength
    {
        [FixedSizeMember(Order = 0, Length = 0)]
        public int A { get; set; }
    }

    public class RefusingAttribute : CustomFixedSizeMemberAttribute
    {
        /// <summary>
        /// Always false, so any member with this attribute fails validation.
        /// </summary>
        public override bool Validate() { return false; }
    }

    [FixedSizeContract]
    public class RefusedMember
    {
        [Refusing(Order = 0, Length = 1)]
        public int A { get; set; }
    }

    /// <summary>
    /// A stream that hands out one byte a read, as network streams may.
    /// </summary>
    public class TrickleStream : MemoryStream
    {
        public TrickleStream(byte[] buffer) : base(buffer) { }

        public override int Read(byte[] buffer, int offset, int count)
        {
            // Math.Min caps every read at one byte, so a reader has to keep calling Read until it
            // holds the whole record.
            return base.Read(buffer, offset, Math.Min(count, 1));
        }
    }

    public class SerializerTests
    {
        internal static string Serialize<T>(T graph) where T : class
        {
            var stream = new MemoryStream();
            FixedSizeContractSerializer.Serialize(stream, graph);
            // Decoding as ASCII matches the Deserialize helper; every text in these checks is
            // plain ASCII.
            return Encoding.ASCII.GetString(stream.ToArray());
        }

        internal static T Deserialize<T>(string text) where T : class
        {
            return FixedSizeContractSerializer.Deserialize<T>(new MemoryStream(Encoding.ASCII.GetBytes(text)));
        }

        [Fact]
        public void RecordIsPaddedToItsExactTextAndReadBack()
        {
            // Id is zero-padded to 007 and Name right-padded to five, eight characters in all.
            Assert.Equal("007Rome ", Serialize(new City { Id = 7, Name = "Rome" }));

            var city = Deserialize<City>("007Rome ");
            Assert.Equal(7, city.Id);
            Assert.Equal("Rome", city.Name);

            // Eight one-byte reads must still yield one whole record.
            city = FixedSizeContractSerializer.Deserialize<City>(new TrickleStream(Encoding.ASCII.GetBytes("008Oslo ")));
            Assert.Equal("Oslo", city.Name);

            //one object written by several threads at once through the shared serializer
            var record = new Formatted();
            var text = Serialize(record);
            // Each of the 100000 calls must match the single-threaded text, so any state the
            // serializer shares between calls has to survive concurrent use.
            Parallel.For(0, 100000, i => Assert.Equal(text, Serialize(record)));
        }

        [Fact]
        public void BaseContractMembersComeFirst()
        {
            // The eight characters of City come first, then Rank as 01.
            Assert.Equal("007Rome 01", Serialize(new Capital { Id = 7, Name = "Rome", Rank = 1 }));

            var capital = Deserialize<Capital>("007Rome 01");
            Assert.Equal(7, capital.Id);
            Assert.Equal(1, capital.Rank);
        }

        [Fact]
        public void InvalidContractsAreRefused()
        {
            // No FixedSizeContract on the class.
            Assert.Throws<InvalidFixedSizeContractException>(() => Serialize(new NotAContract()));
            // A contract with no members fails with the general serialization exception.
            Assert.Throws<FixedSizeSerializationException>(() => Serialize(new NoMembers()));
            // PropertyName names the attribute's faulty property, Order, not the class property A.
            Assert.Equal("Order", Assert.Throws<InvalidFixedSizeMemberAttribute>(() => Serialize(new NegativeOrder())).PropertyName);
            Assert.Equal("Length", Assert.Throws<InvalidFixedSizeMemberAttribute>(() => Serialize(new ZeroLength())).PropertyName);
            // The refusal also comes on the read path.
            Assert.Throws<InvalidFixedSizeMemberAttribute>(() => Deserialize<RefusedMember>("1"));
        }

        [Fact]
        public void ShortRecordIsRefused()
        {
            // Six characters where City needs eight.
            Assert.Throws<InvalidLengthFixedSizeException>(() => Deserialize<City>("007Rom"));
        }
    }
}
