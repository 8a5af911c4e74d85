/*
 * Disposable module contract with a single synchronous Start method.
 */
using System;

namespace BRITEVEX.Orchestrator.Registration
{
    public interface IModuleStartable : IDisposable
    {
        void Start();
    }
}
