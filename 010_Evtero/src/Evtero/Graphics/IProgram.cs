/*
 * Disposable program handle exposing the description that ProgramManager stamps on it.
 */
using System;

namespace Evtero.Graphics
{
    public interface IProgram : IDisposable
    {
        ProgramDescription Description { get; }
    }
}
