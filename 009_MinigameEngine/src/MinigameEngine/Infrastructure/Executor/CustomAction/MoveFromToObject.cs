/*
 * A move-to-object action that first snaps the moving object onto a chosen starting object's
 * position. The snap happens ahead of the base `Begin`.
 */
using Evtero.Actions;
using Evtero.Scene;

namespace MinigameEngine.Infrastructure.Executor.CustomAction
{
    public class MoveFromToObject : MoveToObject
    {
        private readonly SceneObject _from;
        private readonly SceneObject _source;

        public MoveFromToObject(SceneObject source, SceneObject from, SceneObject to) : base(source, to)
        {
            _from = from;
            _source = source;
        }

        public override void Begin()
        {
            _source.Model.Position = _from.Model.Position;
            base.Begin();
        }
    }
}
