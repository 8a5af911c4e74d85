/*
 * Zip archive whose TestArchive asks a strategy, created per archive, whether to compare CRCs; the
 * two-argument constructor uses case-insensitive name matching.
 */
using System.IO;

namespace Evtero.Zip
{
    public class ZipArchive<TStrategy> : ZipArchive where TStrategy : IZipStrategy, new()
    {
        private readonly TStrategy _strategy = new TStrategy();

        public ZipArchive(Stream stream, bool leaveOpen) : base(stream, false, leaveOpen)
        {
        }

        public ZipArchive(Stream stream, bool caseSensitive, bool leaveOpen) : base(stream, caseSensitive, leaveOpen)
        {
        }

        public override bool TestArchive()
        {
            return TestEntries(_strategy.CheckCrc);
        }
    }
}
