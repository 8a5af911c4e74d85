using System;

namespace SYDENOR.Common
{
    /// <summary>Which resource sets the device can show (remote resources pick the HD set when it can).</summary>
    [Flags]
    public enum ResourceFormat
    {
        None = 0,
        SupportsHd = 1
    }
}
