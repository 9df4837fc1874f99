/*
 * These tests check the Parsing helpers, the log-book flag classifier and a DataPoint round trip
 * through XmlSerializer against fixed inputs. Number parsing runs under a culture that uses a
 * comma as the decimal separator, to show the helpers read a point regardless. Because the culture
 * is thread-wide state, a finally block restores it.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Xml.Serialization;
using LADRlib.Data;
using LADRlib.Imaging;
using LADRlib.LogBook;
using LADRlib.Misc;
using Xunit;

namespace LADR.Tests
{
    /// <summary>The number, header and geometry text the importers and log books read.</summary>
    public class ParsingTests
    {
        [Fact]
        public void NumbersAreReadWithAPointWhateverTheCulture()
        {
            CultureInfo Before = Thread.CurrentThread.CurrentCulture;
            // de-DE uses a comma for decimals and a point for grouping, so a culture-bound parse
            // would misread "1.5E-3".
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                // Surrounding spaces and exponent notation are both accepted.
                Assert.True(Parsing.TryParseDouble(" 1.5E-3 ", out double d));
                Assert.Equal(0.0015, d);
                // All ten decimal places come back exactly as a decimal.
                Assert.True(Parsing.TryParseDecimal("27.9769265327", out decimal m));
                Assert.Equal(27.9769265327m, m);
                Assert.True(Parsing.TryParseInt("-12", out int i));
                Assert.Equal(-12, i);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = Before;
            }
        }

        [Fact]
        public void EmptyAndMalformedNumbersAreRejected()
        {
            // The inputs are null, empty, blank, a comma decimal, comma grouping, a trailing unit
            // and a doubled sign; the quoted input names the one that failed.
            foreach (string s in new string[] { null, "", "  ", "1,5", "1,000", "12 cps", "--1" })
                Assert.False(Parsing.TryParseDouble(s, out double d), "\"" + s + "\"");
            // The integer parser rejects a decimal point even when the value is whole.
            Assert.False(Parsing.TryParseInt("12.0", out int i));
            Assert.False(Parsing.TryParseDecimal("abc", out decimal m));
        }

        [Fact]
        public void HeadersAreFoundIgnoringCaseAndSpaces()
        {
            List<string> Headers = new List<string> { "Timestamp", " Laser State ", "Comment" };
            // Names match after trimming and ignoring case; the result is the list position, or -1
            // when the name is absent.
            Assert.Equal(1, Parsing.HeaderIndex(Headers, "laser state"));
            Assert.Equal(-1, Parsing.HeaderIndex(Headers, "spot size (um)"));
            Assert.True(Parsing.ValidHeaderAndIndex(Headers, "COMMENT", out int Index));
            Assert.Equal(2, Index);
            // A header an importer does not use is null, and is never valid.
            Assert.False(Parsing.ValidHeader(Headers, null));
            // The out index is -1 whenever the header is not valid.
            Assert.False(Parsing.ValidHeaderAndIndex(Headers, "intended x(um)", out Index));
            Assert.Equal(-1, Index);
        }

        [Fact]
        public void GeometryListsSplitIntoPoints()
        {
            // Each bracket pair is one point, and a comma inside a point becomes a space, so
            // "[30.5, -40]" gives "30.5 -40".
            Assert.Equal(new List<string> { "10 20 0.5", "30.5 -40" }, Parsing.SplitGeometryList("[10 20 0.5][30.5, -40]"));
            // Text without brackets is a single point, trimmed and with its spaces collapsed;
            // empty text gives no points.
            Assert.Equal(new List<string> { "1 2" }, Parsing.SplitGeometryList(" 1  2 "));
            Assert.Empty(Parsing.SplitGeometryList(""));
        }

        [Fact]
        public void MappingReadBackFromXmlEqualsTheOriginal()
        {
            DataPoint DP = new DataPoint(1.5, 100) { DwellTime = 0.1 };
            DP.SetGeometry(10, 20, 50, 50, new Beam { Shape = BeamShape.Rectangle }, 200);
            XmlSerializer Serializer = new XmlSerializer(typeof(DataPoint));
            StringWriter Writer = new StringWriter();
            Serializer.Serialize(Writer, DP);
            DataPoint Read = (DataPoint)Serializer.Deserialize(new StringReader(Writer.ToString()));
            Assert.Equal(DP.Extras.Mapping, Read.Extras.Mapping);
            // Equal mappings must also hash the same, or a read-back mapping would miss its entry
            // in a hashed collection.
            Assert.Equal(DP.Extras.Mapping.GetHashCode(), Read.Extras.Mapping.GetHashCode());
        }

        [Fact]
        public void SampleFlagsMatchTheirKeywordsInOrder()
        {
            // The flag matches with its padding spaces removed.
            Assert.Equal(SampleType.CalibrationStandard, LogBookTypeHelper.SampleFlagType(" Primary "));
            Assert.Equal(SampleType.Background, LogBookTypeHelper.SampleFlagType("gasblank"));
            // A flag holding several keywords takes the first list in order (map before background).
            Assert.Equal(SampleType.Map, LogBookTypeHelper.SampleFlagType("bkgmap"));
            // A flag with no keyword is classed as Unknown.
            Assert.Equal(SampleType.Unknown, LogBookTypeHelper.SampleFlagType("sample"));
        }
    }
}
