/*
 * Defines taking ownership of an IDisposable and giving it up again; each method returns a value
 * of the argument's type.
 */
using System;

namespace SYDENOR.Common.UI
{
    public interface IDisposableOwner
    {
        T AddOwnerhip<T>(T obj) where T : IDisposable;
        T RemoveOwnership<T>(T obj) where T: IDisposable;
    }
}
