/*
 * Mirrors the header fields of a PVR texture file as thirteen uint fields, 52 bytes in all with
 * Pack = 1 and no padding, so the field order must match the file exactly.
 */
namespace Evtero.Graphics
{
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public struct PVRHeader
    {
        public uint version;
        public uint flags;
        public uint pixels_format;
        public uint pixels_format2;
        public uint colorspace;
        public uint channel_type;
        /// <summary>
        /// height comes before width here, as in the file, so reordering these fields would swap
        /// the two values when the header is read.
        /// </summary>
        public uint height;
        public uint width;
        public uint depth;
        public uint num_surfaces;
        public uint num_faces;
        public uint mitmap_count;
        public uint metadata_size;
    };
}
