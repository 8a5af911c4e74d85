using System;

namespace Evtero.Scene
{
    // Disposables a scene object owns (content manager resources of the scenes it was built from): they are
    // disposed after it, through the game's DisposeCollector.
    public partial class SceneObject
    {
        public T AddOwnerhip<T>(T obj) where T : IDisposable
        {
            return Game.DisposeCollector.Add(this, obj);
        }

        public T RemoveOwnership<T>(T obj) where T : IDisposable
        {
            return Game.DisposeCollector.Remove(this, obj);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (Game != null)
                Game.DisposeCollector.DisposeAndRemove(this);
        }
    }
}
