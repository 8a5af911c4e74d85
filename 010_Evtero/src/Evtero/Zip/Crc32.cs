/*
 * Table-driven CRC-32 with one 256-entry table built per process; the state starts at all ones,
 * Add folds in one byte per table lookup, and Value returns the inverted state without changing
 * it, so data can be added in several chunks.
 */
namespace Evtero.Zip
{
    public class Crc32
    {
        private static readonly uint[] Table = BuildTable();
        private uint _state = 0xFFFFFFFFu;

        public uint Value
        {
            get { return ~_state; }
        }

        public void Add(byte[] buffer, int offset, int count)
        {
            var state = _state;
            for (var i = offset; i < offset + count; i++)
                state = Table[(state ^ buffer[i]) & 0xFF] ^ (state >> 8);
            _state = state;
        }

        private static uint[] BuildTable()
        {
            var table = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                var c = n;
                for (var k = 0; k < 8; k++)
                    c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                table[n] = c;
            }
            return table;
        }
    }
}
