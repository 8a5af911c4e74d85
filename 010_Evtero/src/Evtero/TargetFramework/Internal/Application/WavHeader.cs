/*
 * Mirrors the fixed header at the start of a WAV file as a struct laid out for marshaling: RIFF
 * and format tags, the format chunk fields, then the data tag and data size.
 */
namespace Evtero.Content
{
    /// <summary>
    /// Sequential layout with Pack = 1 leaves no padding, so each field sits right after the one
    /// before it, as in the file: 4 tag bytes, a 4-byte size, 4 more tag bytes, and so on.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public struct WavHeader
    {
        /// <summary>
        /// ByValArray with SizeConst = 4 marshals each tag as four inline bytes rather than as a
        /// pointer to an array.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] file_description;

        public uint file_size;

        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] wav_description;

        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] format_description;

        //格式块大小
        public uint section_size;
        //编码方式
        public ushort wave_type;
        //声道数
        public ushort channels;
        //采样频率
        public uint sample_per_sec;
        //byte per second
        public uint bytes_per_sec;
        /// <summary>
        /// In the WAV format this is the number of bytes per sample frame, channels times bits per
        /// sample divided by 8; for example, 2 channels at 16 bits give 4.
        /// </summary>
        public ushort block_alignment;
        //采样精度
        public ushort bits_per_sample;

        //数据块
        public uint data_description;
        //数据大小
        public uint data_size;
    }
}
