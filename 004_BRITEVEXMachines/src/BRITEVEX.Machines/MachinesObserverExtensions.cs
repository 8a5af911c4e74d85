using System;
using Evtero;
using Evtero.Ext;

namespace BRITEVEX.Machines
{
    /// <summary>
    /// Raising the machines' value-less event streams (MachinesEventAggregator's OutOfCoins, BalanceTooLow, panels...)
    /// from machine code that does not import Evtero.Ext (BaseRunOutOfCoinsFlowCommand and other versions' components):
    /// the same signal as Evtero.Ext.ObserverExtensions.Raise.
    /// </summary>
    public static class MachinesObserverExtensions
    {
        public static void Raise(this IObserver<Unit> observer)
        {
            ObserverExtensions.Raise(observer);
        }
    }
}
