/*
 * Takes and gives up ownership of disposable objects; each call returns a T, so it can be used
 * inline.
 */
using System;

namespace ContentSystem.Scenes
{
    public interface IDisposableOwner
    {
        T AddOwnership<T>(T obj) where T : IDisposable;

        T RemoveOwnership<T>(T obj) where T : IDisposable;
    }
}
