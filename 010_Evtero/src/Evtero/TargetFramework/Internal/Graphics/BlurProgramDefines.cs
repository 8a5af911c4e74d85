/*
 * Bit flags for a blur program: one bit each for radius 1 through 7, then Replace at 0x80 and
 * PremultAlpha at 0x100, so several can be combined with OR.
 */
using System;

namespace Evtero.Graphics
{
    [Flags]
    public enum BlurProgramDefines
    {
        Radius1  = 0x0001,
        Radius2  = 0x0002,
        Radius3  = 0x0004,
        Radius4  = 0x0008,
        Radius5  = 0x0010,
        Radius6  = 0x0020,
        Radius7  = 0x0040,
        Replace  = 0x0080,
        PremultAlpha  = 0x0100
    }
}
