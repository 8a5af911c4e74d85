using System;

namespace Evtero.Graphics
{
    /// <summary>
    /// A shader program the device draws with.
    /// </summary>
    public interface IProgram : IDisposable
    {
        ProgramDescription Description { get; }
    }
}
