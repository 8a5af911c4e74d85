/*
 * Bit flags for the thread kind written into crash descriptions; None is zero.
 */
using System;

namespace Core.Crashes
{
    [Flags]
    public enum HandledThreadType
    {
        None = 0,
        Main = 1 << 0,
        Unity = 1 << 1,
    }
}
