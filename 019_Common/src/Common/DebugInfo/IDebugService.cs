/*
 * Marks a disposable debug service that adds no members beyond Dispose.
 */
using System;

namespace SYDENOR.Common.DebugInfo
{
    public interface IDebugService : IDisposable
    {
    }
}
