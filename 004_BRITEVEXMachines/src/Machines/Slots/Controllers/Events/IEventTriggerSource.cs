/*
 * Pairs a contravariant Execute(T) source with a covariant trigger that raises Action<T>.
 */
using System;

namespace BRITEVEX.Machines.Controllers.Events
{
    public interface IEventTriggerSource<in T>
    {
        void Execute(T param);
    }

    public interface IEventTrigger<out T>
    {
        event Action<T> EventToRaise;
    }
}
