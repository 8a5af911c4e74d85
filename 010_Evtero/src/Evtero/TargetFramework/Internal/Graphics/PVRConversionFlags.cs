/*
 * Bit flags that each name one pixel format conversion, from RGBA4444, RGB565 or RGBA5551 sources;
 * None is zero.
 */
using System;

namespace Evtero.Graphics
{
    [Flags]
    public enum PVRConversionFlags
    {
        None = 0x0,
        RGBA44442ARGB4444 = 0x01,
        RGBA44442RGBA8888 = 0x02,
        RGB5652RGBA8888 = 0x04,
        RGBA55512ARGB1555 = 0x08,
        RGBA55512RGBA8888 = 0x10,
    }
}
