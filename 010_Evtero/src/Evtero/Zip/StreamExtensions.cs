/*
 * Computes the CRC-32 of a stream from its current position to its end, reading in chunks of the
 * given size.
 */
using System.IO;

namespace Evtero.Zip
{
    public static class StreamExtensions
    {
        public static uint CalculateCrc32(this Stream stream, int bufferSize)
        {
            var crc = new Crc32();
            var buffer = new byte[bufferSize];
            int read;
            while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                crc.Add(buffer, 0, read);
            return crc.Value;
        }
    }
}
