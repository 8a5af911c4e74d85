/*
 * Bit flags, based on ulong, that select program features. Each of the 23 named members is a
 * single bit, from 0x1 to 0x400000, so features combine with OR and fit the ulong Defines field of
 * ProgramDescription. All values fit in the low 32 bits, which leaves the upper bits free.
 */
using System;

namespace Evtero.Graphics
{
    [Flags]
    public enum ProgramDefines: ulong
    {
        None                      = 0,
        Coloring                  = 0x00000000001,
        Texturing                 = 0x00000000002,
        AlphaTexture              = 0x00000000004,
        PremultAlpha              = 0x00000000008,
        /// <summary>
        /// Texturing2 through Texturing4 enable the extra texture stages beside the base Texturing
        /// bit.
        /// </summary>
        Texturing2                = 0x00000000010,
        Texturing3                = 0x00000000020,
        Texturing4                = 0x00000000040,
        /// <summary>
        /// The color modes from ColorModulate to ColorAdjust are separate bits, so more than one
        /// can be set at once.
        /// </summary>
        ColorModulate             = 0x00000000080,
        ColorAdd                  = 0x00000000100,
        /// <summary>
        /// Each of colors 1 to 3 has its own Modulate bit and Add bit.
        /// </summary>
        Color1Modulate            = 0x00000000200,
        Color1Add                 = 0x00000000400,
        Color2Modulate            = 0x00000000800,
        Color2Add                 = 0x00000001000,
        Color3Modulate            = 0x00000002000,
        Color3Add                 = 0x00000004000,
        ColorBlend                = 0x00000008000,
        ColorReplace              = 0x00000010000,
        ColorAdjust               = 0x00000020000,
        Mask                      = 0x00000040000,
        MaskInvert                = 0x00000080000,
        /// <summary>
        /// YuvTexturing and YuvAlpha are separate bits, so YUV sampling can be enabled with or
        /// without the alpha plane.
        /// </summary>
        YuvTexturing              = 0x00000100000,
        YuvAlpha                  = 0x00000200000,
        ColorOffset               = 0x00000400000
    };
}
