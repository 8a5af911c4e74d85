/*
 * Flags for resource formats; None is 0 and SupportsHd is the single bit 1.
 */
using System;

namespace SYDENOR.Common
{
    [Flags]
    public enum ResourceFormat
    {
        None = 0,
        SupportsHd = 1
    }
}
