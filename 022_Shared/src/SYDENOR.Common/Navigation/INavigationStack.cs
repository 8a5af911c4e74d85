/*
 * Declares a stack of cancellable items: register and unregister items, read or cancel the last
 * one, check whether it is empty, and observe changes through Updated.
 */
using System;

namespace SYDENOR.Common.Navigation
{
    public interface INavigationStack
    {
        event Action Updated;

        void Register(ICancellable item);
        void Unregister(ICancellable item);
        ICancellable Last();
        bool CancelLast();

        bool IsEmpty { get; }
    }
}
