/*
 * Writes small files into a temporary folder and checks two signature detectors. A file whose
 * first bytes match is recognised. Files cut short and plain text files are not. For the first
 * detector, neither is a path with no file behind it.
 */
using System;
using System.IO;
using Xunit;

namespace LADR.Tests
{
    /// <summary>The file-type detection that ProjectManager and the NetCDF importer rest on.</summary>
    public class FileDetectionTests : IDisposable
    {
        /// <summary>
        /// A new Guid per instance gives each test its own folder, since xUnit creates a fresh
        /// instance of the class for each test.
        /// </summary>
        private readonly string Dir = Path.Combine(Path.GetTempPath(), "ladr_detect_" + Guid.NewGuid().ToString("N"));

        public FileDetectionTests()
        {
            Directory.CreateDirectory(Dir);
        }

        public void Dispose()
        {
            // Deletes recursively so the files each test wrote go with the folder.
            Directory.Delete(Dir, true);
        }

        private string Write(string Name, byte[] Contents)
        {
            string f = Path.Combine(Dir, Name);
            File.WriteAllBytes(f, Contents);
            return f;
        }

        [Fact]
        public void SevenZipSignatureIsRecognised()
        {
            Assert.True(SelneNex.SelneNex.Is7ZipFile(Write("a.la", new byte[] { 0x37, 0x7A, 0xBC, 0xAF, 0x27, 0x1C, 0, 4, 1, 2 })));
            // Only the first three bytes of the signature are written, so the file is too short to
            // match.
            Assert.False(SelneNex.SelneNex.Is7ZipFile(Write("short.la", new byte[] { 0x37, 0x7A, 0xBC })));
            Assert.False(SelneNex.SelneNex.Is7ZipFile(Write("plain.xml", System.Text.Encoding.ASCII.GetBytes("<?xml version=\"1.0\"?>"))));
            // No file is written under this name, so the check must return false rather than
            // throw.
            Assert.False(SelneNex.SelneNex.Is7ZipFile(Path.Combine(Dir, "missing.la")));
        }

        [Fact]
        public void NetCdfSignatureIsRecognised()
        {
            Assert.True(GartaRel.GartaRel.IsCDFFile(Write("a.cdf", new byte[] { 67, 68, 70, 1, 0, 0 })));
            // Two bytes are shorter than the signature the first case carries.
            Assert.False(GartaRel.GartaRel.IsCDFFile(Write("short.cdf", new byte[] { 67, 68 })));
            Assert.False(GartaRel.GartaRel.IsCDFFile(Write("plain.csv", System.Text.Encoding.ASCII.GetBytes("Time,Mass"))));
        }
    }
}
