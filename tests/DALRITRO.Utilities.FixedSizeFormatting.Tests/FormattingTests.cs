/*
 * Round-trip checks that serialize contract objects to ASCII through the helpers in
 * SerializerTests, compare the exact characters with an expected string and read the text back.
 * Formatted covers the built-in formatters, Outer and Address cover nested contracts padded as
 * blocks, Message covers the payload member, and Priced covers a formatter picked by the name X.
 * Each expected string is the member slots joined in Order, so a change to any Length, padding or
 * format below must be carried into the matching assertion.
 */
using System;
using System.Globalization;
using Xunit;

namespace DALRITRO.Utilities.FixedSizeFormatting.Tests
{
    [FixedSizeContract]
    public class Formatted
    {
        [FixedSizeMember(Order = 0, Length = 5, Format = "D5")]
        public int Count { get; set; }

        /// <summary>
        /// 42 is written as 2A and zero-padded to 002A; NumberStyles.HexNumber is what lets 002A
        /// parse back to 42.
        /// </summary>
        [NumericFixedSizeMember(Order = 1, Length = 4, Format = "X", NumberStyles = NumberStyles.HexNumber)]
        public int Hex { get; set; }

        /// <summary>
        /// No Format and no PaddingChar: 12345678901 has eleven digits, so the twelve-character
        /// slot gets one leading zero, giving 012345678901.
        /// </summary>
        [FixedSizeMember(Order = 2, Length = 12)]
        public long Big { get; set; }

        /// <summary>
        /// With no TrueValue or Falsevalue set, false takes the single character 0 in the expected
        /// text.
        /// </summary>
        [BooleanFixedSizeMember(Order = 3)]
        public bool Flag { get; set; }

        /// <summary>
        /// Answer's slot is three characters wide, so YES fills it and NO reads back from it as
        /// 0NO, zero-padded on the left.
        /// </summary>
        [BooleanFixedSizeMember(Order = 4, TrueValue = "YES", Falsevalue = "NO")]
        public bool Answer { get; set; }

        /// <summary>
        /// The Guid goes out as its 32 hex digits without hyphens, which exactly fills the slot.
        /// </summary>
        [FixedSizeMember(Order = 5, Length = 32)]
        public Guid Id { get; set; }

        [FixedSizeMember(Order = 6, Length = 12)]
        public DateTime When { get; set; }
    }

    [FixedSizeContract]
    public class Address
    {
        /// <summary>
        /// Address is eight characters in all: City right-padded with spaces to five, then Zip
        /// zero-padded to three.
        /// </summary>
        [FixedSizeMember(Order = 0, Length = 5, PaddingChar = ' ', PaddingMode = PaddingMode.Right)]
        public string City { get; set; }

        [FixedSizeMember(Order = 1, Length = 3)]
        public int Zip { get; set; }
    }

    [FixedSizeContract]
    public class Outer
    {
        [FixedSizeMember(Order = 0, Length = 2)]
        public int A { get; set; }

        /// <summary>
        /// The eight characters of Addr are padded as one block, on the left with * up to ten,
        /// giving **Oslo 005, while City keeps its own space padding inside.
        /// </summary>
        [FixedSizeMember(Order = 1, Length = 10, PaddingChar = '*')]
        public Address Addr { get; set; }

        /// <summary>
        /// With no Length the block is exactly its inner width; InhiritPaddingChar puts # in place
        /// of the inner padding characters, so City becomes Rome# and Zip ##7, and reading strips
        /// the # to give Rome and 7.
        /// </summary>
        [FixedSizeMember(Order = 2, PaddingChar = '#', InhiritPaddingChar = true)]
        public Address Other { get; set; }

        /// <summary>
        /// City's eight characters 007Bern get two more zeros on the left to fill ten: 00007Bern.
        /// </summary>
        [FixedSizeMember(Order = 3, Length = 10)]
        public City Town { get; set; }

        /// <summary>
        /// Right-padded with spaces instead, so the block reads 008Rome followed by three spaces.
        /// </summary>
        [FixedSizeMember(Order = 4, Length = 10, PaddingChar = ' ', PaddingMode = PaddingMode.Right)]
        public City Stop { get; set; }
    }

    [FixedSizeContract]
    public class Message
    {
        /// <summary>
        /// Body is declared first and has no Order; as the payload it is written after every
        /// ordered member and, when read, takes all the characters left.
        /// </summary>
        [Payload]
        public string Body { get; set; }

        [FixedSizeMember(Order = 0, Length = 2)]
        public int Kind { get; set; }
    }

    [FixedSizeContract]
    public class Priced
    {
        /// <summary>
        /// The name X selects InvariantDecimalFormatter; with no Format here 12.5 comes out as
        /// 12.50, so the formatter is handed a two-decimal format string, and the slot becomes
        /// 00012.50.
        /// </summary>
        [FixedSizeMember(Order = 0, Length = 8, FormatterName = "X")]
        public decimal Price { get; set; }

        /// <summary>
        /// The own Format 0.000 wins over that default: 1.25 becomes 1.250, padded to 0001.250.
        /// </summary>
        [FixedSizeMember(Order = 1, Length = 8, FormatterName = "X", Format = "0.000")]
        public decimal Cost { get; set; }
    }

    /// <summary>
    /// A decimal formatter registered for container "X" in the test assembly's App.config.
    /// </summary>
    public class InvariantDecimalFormatter : IFixedSizeCustomFormatter
    {
        public string Format(object obj, FixedSizeMemberAttribute att)
        {
            // InvariantCulture keeps the point as the decimal separator, so the text does not
            // depend on the culture of the machine.
            return ((decimal)obj).ToString(att.Format, CultureInfo.InvariantCulture);
        }

        public object Parse(string value, FixedSizeMemberAttribute att)
        {
            // Parsing with the same culture is what lets 00012.50 come back as 12.5 on a machine
            // whose separator is a comma.
            return Decimal.Parse(value, CultureInfo.InvariantCulture);
        }
    }

    public class FormattingTests
    {
        [Fact]
        public void BuiltInFormattersRoundTrip()
        {
            var record = new Formatted
            {
                Count = 42,
                Hex = 42,
                Big = 12345678901,
                Flag = false,
                Answer = true,
                Id = new Guid("0a1b2c3d4e5f60718293a4b5c6d7e8f9"),
                When = new DateTime(2026, 12, 10, 15, 4, 5)
            };
            var text = SerializerTests.Serialize(record);
            // The slots in order: 00042, 002A, 012345678901, 0, YES, the 32 Guid digits, then
            // twelve characters for When.
            Assert.Equal("00042002A0123456789010YES0a1b2c3d4e5f60718293a4b5c6d7e8f9261210150405", text);

            var back = SerializerTests.Deserialize<Formatted>(text);
            Assert.Equal(42, back.Count);
            Assert.Equal(42, back.Hex);
            Assert.Equal(12345678901, back.Big);
            Assert.False(back.Flag);
            Assert.True(back.Answer);
            Assert.Equal(record.Id, back.Id);
            Assert.Equal(record.When, back.When);
            // Replacing 0YES with 10NO keeps the length, sets Flag's character to 1 and leaves 0NO
            // in Answer's slot, which must read as false.
            Assert.False(SerializerTests.Deserialize<Formatted>(text.Replace("0YES", "10NO")).Answer);

            //a DateTime is read back as the local time it was written in
            var zone = Environment.GetEnvironmentVariable("TZ");
            Environment.SetEnvironmentVariable("TZ", "America/New_York");
            // TimeZoneInfo caches the local zone, so the cache is cleared for the new TZ value to
            // take effect where TZ sets the local zone.
            TimeZoneInfo.ClearCachedData();
            try
            {
                // Reading the same text under another local zone must still give the same DateTime
                // value.
                Assert.Equal(record.When, SerializerTests.Deserialize<Formatted>(text).When);
            }
            finally
            {
                // Setting TZ back, which removes it when it was unset and zone is null, and
                // clearing the cache again keeps the New York zone out of other tests.
                Environment.SetEnvironmentVariable("TZ", zone);
                TimeZoneInfo.ClearCachedData();
            }
        }

        [Fact]
        public void NestedContractsArePaddedAsBlocksAndInheritPaddingChar()
        {
            var outer = new Outer
            {
                A = 1,
                Addr = new Address { City = "Oslo", Zip = 5 },
                Other = new Address { City = "Rome", Zip = 7 },
                Town = new City { Id = 7, Name = "Bern" },
                Stop = new City { Id = 8, Name = "Rome" }
            };
            var text = SerializerTests.Serialize(outer);
            // Slots: 01, **Oslo 005, Rome###7, 00007Bern, then 008Rome with three trailing spaces.
            Assert.Equal("01**Oslo 005Rome###700007Bern 008Rome   ", text);

            var back = SerializerTests.Deserialize<Outer>(text);
            Assert.Equal(1, back.A);
            Assert.Equal("Oslo", back.Addr.City);
            Assert.Equal(5, back.Addr.Zip);
            Assert.Equal("Rome", back.Other.City);
            Assert.Equal(7, back.Other.Zip);
            Assert.Equal(7, back.Town.Id);
            Assert.Equal("Bern", back.Town.Name);
            Assert.Equal("Rome", back.Stop.Name);
        }

        [Fact]
        public void PayloadIsWrittenLastAndTakesTheRest()
        {
            var text = SerializerTests.Serialize(new Message { Kind = 3, Body = "hello world" });
            // 03 is Kind's two-character slot; the body follows unpadded.
            Assert.Equal("03hello world", text);
            Assert.Equal("hello world", SerializerTests.Deserialize<Message>(text).Body);
        }

        [Fact]
        public void ConfiguredFormatterTakesItsDefaultFormatString()
        {
            var text = SerializerTests.Serialize(new Priced { Price = 12.5m, Cost = 1.25m });
            Assert.Equal("00012.500001.250", text);

            var back = SerializerTests.Deserialize<Priced>(text);
            Assert.Equal(12.5m, back.Price);
            Assert.Equal(1.25m, back.Cost);
        }
    }
}
