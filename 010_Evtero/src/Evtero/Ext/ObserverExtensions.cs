/*
 * Signals a Unit observer by sending it one Unit.Nothing value.
 */
using System;

namespace Evtero.Ext
{
    public static class ObserverExtensions
    {
        public static void Raise(this IObserver<Unit> observer)
        {
            observer.OnNext(Unit.Nothing);
        }
    }
}
