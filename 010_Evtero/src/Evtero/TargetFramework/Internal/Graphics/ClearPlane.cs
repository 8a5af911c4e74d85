/*
 * Flags for the planes to clear; All is 0x07, which is Color, Depth and Stencil ORed together.
 */
using System;

namespace Evtero.Graphics
{
    [Flags]
    public enum ClearPlane
    {
        Color = 0x01,
        Depth = 0x02,
        Stencil = 0x04,
        All = 0x07,
    }
}
