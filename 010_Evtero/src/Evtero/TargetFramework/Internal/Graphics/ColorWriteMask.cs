/*
 * Per-channel write flags; All is 0x0F, which is R, G, B and A ORed together.
 */
using System;

namespace Evtero.Graphics
{
    [Flags]
    public enum ColorWriteMask
    {
        None = 0x00,
        R = 0x01,
        G = 0x02,
        B = 0x04,
        A = 0x08,
        All = R | G | B | A,
    }
}
