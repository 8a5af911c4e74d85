using System;

namespace ContentSystem.Scenes
{
    // A view that owns disposables and disposes them with itself.
    public interface IDisposableOwner
    {
        T AddOwnership<T>(T obj) where T : IDisposable;

        T RemoveOwnership<T>(T obj) where T : IDisposable;
    }
}
