/*
 * Checks of the line-based writer and reader built on the serializer: each record is written on a
 * line of its own, records are read back one at a time or as a sequence, and an optional header
 * record of a second contract type is kept either as the first line or in a file beside the data.
 * Writers are disposed before their output is checked, and Header and HeaderMode are set before
 * the first record is written or read.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace DALRITRO.Utilities.FixedSizeFormatting.Tests
{
    [FixedSizeContract]
    public class Batch
    {
        /// <summary>
        /// Name right-padded to four and Count zero-padded to two, so B2 with a count of 2 is
        /// written as B2, two spaces, 02.
        /// </summary>
        [FixedSizeMember(Order = 0, Length = 4, PaddingChar = ' ', PaddingMode = PaddingMode.Right)]
        public string Name { get; set; }

        [FixedSizeMember(Order = 1, Length = 2)]
        public int Count { get; set; }
    }

    public class StreamTests
    {
        /// <summary>
        /// Shared by the checks below and never changed by them; Ids 7 and 8 are what the readers
        /// expect back.
        /// </summary>
        private static readonly City[] Cities =
        {
            new City { Id = 7, Name = "Rome" },
            new City { Id = 8, Name = "Oslo" }
        };

        [Fact]
        public void WriterWritesOneRecordALine()
        {
            var stream = new MemoryStream();
            using (var writer = new FixedSizeStreamWriter<City>(stream))
            {
                // Writing the collection puts each city on its own line, the same as WriteLine
                // does for one.
                writer.Write(Cities);
                writer.WriteLine(new City { Id = 9, Name = "Bern" });
            }

            var nl = Environment.NewLine;
            // Each line ends with Environment.NewLine; the content is ASCII, so reading it as
            // UTF-8 gives the same characters.
            Assert.Equal("007Rome " + nl + "008Oslo " + nl + "009Bern " + nl, Encoding.UTF8.GetString(stream.ToArray()));
        }

        [Fact]
        public void ReaderReadsRecordsBack()
        {
            // Lines end in a bare newline here, whatever Environment.NewLine is, and the reader
            // must still split them.
            var text = "007Rome \n008Oslo \n";
            using (var reader = new FixedSizeStreamReader<City>(new MemoryStream(Encoding.ASCII.GetBytes(text))))
            {
                Assert.Equal(new[] { "Rome", "Oslo" }, reader.ReadToEnd().Select(c => c.Name));
            }
            using (var reader = new FixedSizeStreamReader<City>(new MemoryStream(Encoding.ASCII.GetBytes(text))))
            {
                Assert.Equal(7, reader.ReadLine().Id);
                Assert.Equal(8, reader.ReadLine().Id);
                // The end of the stream gives null, not an exception.
                Assert.Null(reader.ReadLine());
            }
        }

        [Fact]
        public void HeaderIsTheFirstLine()
        {
            var stream = new MemoryStream();
            using (var writer = new FixedSizeStreamWriter<City, Batch>(stream))
            {
                writer.Header = new Batch { Name = "B1", Count = 2 };
                // The mode is set before Write so the header goes out ahead of the first city.
                writer.HeaderMode = HeaderMode.FirstLine;
                writer.Write(Cities);
            }

            using (var reader = new FixedSizeStreamReader<City, Batch>(new MemoryStream(stream.ToArray())))
            {
                reader.HeaderMode = HeaderMode.FirstLine;
                // The header line is not among the records: only Ids 7 and 8 come back.
                Assert.Equal(new[] { 7, 8 }, reader.ReadToEnd().Select(c => c.Id));
                // The header is still available after all records were read.
                var header = reader.GetHeader();
                Assert.Equal("B1", header.Name);
                Assert.Equal(2, header.Count);
            }
        }

        [Fact]
        public void HeaderInASeparateFile()
        {
            var folder = Directory.CreateTempSubdirectory().FullName;
            var path = Path.Combine(folder, "cities.txt");
            try
            {
                using (var writer = new FixedSizeStreamWriter<City, Batch>(path))
                {
                    writer.Header = new Batch { Name = "B2", Count = 2 };
                    writer.HeaderMode = HeaderMode.SeperateFile;
                    writer.WriteLine(Cities[0]);
                    writer.WriteLine(Cities[1]);
                }
                // The header lands in the data path plus .header; TrimEnd drops the line ending
                // after it.
                Assert.Equal("B2  02", File.ReadAllText(path + ".header").TrimEnd());

                using (var reader = new FixedSizeStreamReader<City, Batch>(path))
                {
                    reader.HeaderMode = HeaderMode.SeperateFile;
                    Assert.Equal(new[] { 7, 8 }, reader.ReadToEnd().Select(c => c.Id));
                    Assert.Equal("B2", reader.GetHeader().Name);
                }

                //built from a file stream, the header goes beside that file; from another stream, nowhere
                File.Delete(path + ".header");
                // Built from a FileStream, the writer still places the header beside that stream's
                // file.
                using (var writer = new FixedSizeStreamWriter<City, Batch>(File.Create(path)))
                {
                    writer.Header = new Batch { Name = "B3", Count = 1 };
                    writer.HeaderMode = HeaderMode.SeperateFile;
                    writer.WriteLine(Cities[0]);
                }
                using (var reader = new FixedSizeStreamReader<City, Batch>(File.OpenRead(path)))
                {
                    reader.HeaderMode = HeaderMode.SeperateFile;
                    Assert.Equal("B3", reader.GetHeader().Name);
                }
                using (var writer = new FixedSizeStreamWriter<City, Batch>(new MemoryStream()))
                {
                    writer.Header = new Batch { Name = "B4", Count = 1 };
                    writer.HeaderMode = HeaderMode.SeperateFile;
                    // A MemoryStream has no file to put the header beside, and the failure comes
                    // at the first WriteLine.
                    Assert.Throws<InvalidOperationException>(() => writer.WriteLine(Cities[0]));
                }
            }
            finally
            {
                // Removes the folder with the data and header files.
                Directory.Delete(folder, true);
            }
        }
    }
}
