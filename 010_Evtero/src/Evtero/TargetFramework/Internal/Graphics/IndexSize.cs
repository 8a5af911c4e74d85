/*
 * Index width, where each value equals its size in bytes, 1 or 2.
 */
namespace Evtero.Graphics
{
    public enum IndexSize
    {
        UnsignedByte = 1,
        UnsignedShort = 2
    }
}
