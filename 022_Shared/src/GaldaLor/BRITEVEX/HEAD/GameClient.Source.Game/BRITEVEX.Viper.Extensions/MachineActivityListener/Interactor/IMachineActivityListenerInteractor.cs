using System;

namespace BRITEVEX.Viper.Extensions.MachineActivityListener.Interactor
{
    // Tells whether the open slot machine is idle (ready, not spinning, no slot activity) and when it becomes so.
    public interface IMachineActivityListenerInteractor : IDisposable
    {
        event Action BecomeIdle;

        bool IsIdle { get; }
    }
}
