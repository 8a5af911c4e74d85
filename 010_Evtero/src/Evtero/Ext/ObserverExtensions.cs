using System;

namespace Evtero.Ext
{
    public static class ObserverExtensions
    {
        /// <summary>Signals an event stream that carries no value.</summary>
        public static void Raise(this IObserver<Unit> observer)
        {
            observer.OnNext(Unit.Nothing);
        }
    }
}
