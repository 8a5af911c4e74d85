/*
 * Checks Evtero.Zip.ZipArchive against a package built with System.IO.Compression: entry lookup
 * ignores case, and TestArchive passes on intact data. After one stored byte is changed, a
 * TestableZipStrategy archive reports the damage, while a FullZipStrategy archive still passes its
 * test.
 */
using System.IO;
using System.IO.Compression;
using System.Text;
using Evtero.Zip;
using Xunit;

namespace Renvatra.Tests.Evtero.Ext
{
    public class ZipArchiveTests
    {
        private static byte[] Package()
        {
            var memory = new MemoryStream();
            // NoCompression keeps the text as plain bytes in the package, where it can be found
            // and altered below; leaveOpen true keeps memory usable after the archive is disposed.
            using (var zip = new System.IO.Compression.ZipArchive(memory, ZipArchiveMode.Create, true))
            using (var writer = new StreamWriter(zip.CreateEntry("version.txt", CompressionLevel.NoCompression).Open()))
                writer.Write("1.2.3");
            return memory.ToArray();
        }

        [Fact]
        public void EntriesAreFoundWithoutCaseAndTheThoroughTestCatchesDamagedData()
        {
            var bytes = Package();
            using (var archive = new global::Evtero.Zip.ZipArchive(new MemoryStream(bytes), false, false))
            {
                Assert.Equal("1.2.3", new StreamReader(archive.OpenStream("VERSION.txt")).ReadToEnd());
                Assert.True(archive.TestArchive());
            }

            var at = Encoding.ASCII.GetString(bytes).IndexOf("1.2.3");
            bytes[at] = (byte)'9'; // stored data no longer matches its CRC
            using (var archive = new ZipArchive<TestableZipStrategy>(new MemoryStream(bytes), false))
                Assert.False(archive.TestArchive());
            using (var archive = new ZipArchive<FullZipStrategy>(new MemoryStream(bytes), false))
                Assert.True(archive.TestArchive());
        }
    }
}
