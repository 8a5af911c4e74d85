/*
 * Ties disposable objects to a scene object through the game's DisposeCollector, which records
 * them under this owner; disposing the owner runs base disposal first and then has the collector
 * dispose and drop them.
 */
using System;

namespace Evtero.Scene
{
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
            // Skipped when no Game is attached.
            if (Game != null)
                Game.DisposeCollector.DisposeAndRemove(this);
        }
    }
}
