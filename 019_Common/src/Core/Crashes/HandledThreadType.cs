using System;

namespace Core.Crashes
{
    /// <summary>The kind of thread an exception was handled on (written into the crash description).</summary>
    [Flags]
    public enum HandledThreadType
    {
        None = 0,
        Main = 1 << 0,
        Unity = 1 << 1,
    }
}
