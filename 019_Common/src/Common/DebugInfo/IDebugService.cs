using System;

namespace SYDENOR.Common.DebugInfo
{
    /// <summary>A development service that shows its lines on the debug display while it lives (activated with the
    /// container, disposed with it).</summary>
    public interface IDebugService : IDisposable
    {
    }
}
