/*
 * Runs the 7z helpers through a full round trip on a temporary file: compress, check that the
 * archive is recognised, list its entry, extract it and compare the bytes. Each test instance gets
 * its own temporary folder, and it is deleted afterwards.
 */
using System;
using System.IO;
using Xunit;

namespace LADR.Tests
{
    /// <summary>The 7z round trip that project saving and opening go through (SelneNex starting bin7zip/x64/7za.exe).</summary>
    public class SevenZipTests : IDisposable
    {
        /// <summary>
        /// A new GUID per instance keeps parallel or repeated runs from sharing a folder.
        /// </summary>
        private readonly string Dir = Path.Combine(Path.GetTempPath(), "ladr_7z_" + Guid.NewGuid().ToString("N"));

        public SevenZipTests()
        {
            Directory.CreateDirectory(Dir);
            // The program works from its own folder, which it sets as the current directory at start.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
        }

        public void Dispose()
        {
            // The recursive delete removes the archive and the extracted copy along with the
            // source file.
            Directory.Delete(Dir, true);
        }

        [Fact]
        public void CompressedFileIsListedAndExtractsToTheOriginal()
        {
            string Source = Path.Combine(Dir, "project data.xml");
            File.WriteAllText(Source, "<Project>" + new string('x', 5000) + "</Project>");
            // The archive goes into a subfolder that does not exist yet, and compression is
            // expected to succeed regardless.
            string Archive = Path.Combine(Dir, "saved", "project.la");

            Assert.True(SelneNex.SelneNex.CompressSingle7zipFile(Source, Archive, SelneNex.CompressionLevel7zip.mx5, out string Error), Error);
            Assert.True(SelneNex.SelneNex.Is7ZipFile(Archive));
            Assert.True(SelneNex.SelneNex.List7zipFileContents(Archive, out string[] Names, out Error), Error);
            // The entry keeps the source's file name, not the archive's.
            Assert.Equal(new[] { "project data.xml" }, Names);

            string Extracted = Path.Combine(Dir, "opened", "project.xml");
            // Extraction writes the single entry under a new name in another folder that does not
            // exist yet.
            Assert.True(SelneNex.SelneNex.DecompressSingle7zipFile(Archive, Extracted, out Error), Error);
            Assert.Equal(File.ReadAllBytes(Source), File.ReadAllBytes(Extracted));
        }
    }
}
