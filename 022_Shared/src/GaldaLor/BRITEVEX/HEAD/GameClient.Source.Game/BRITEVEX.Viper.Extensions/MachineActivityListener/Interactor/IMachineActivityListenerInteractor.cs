/*
 * Reports whether something is idle and signals when it becomes idle. It is disposable.
 */
using System;

namespace BRITEVEX.Viper.Extensions.MachineActivityListener.Interactor
{
    public interface IMachineActivityListenerInteractor : IDisposable
    {
        event Action BecomeIdle;

        bool IsIdle { get; }
    }
}
