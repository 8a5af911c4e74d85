/*
 * Interpolates a scene object's position from where it is when the action begins to a fixed point.
 * `ValueChange` writes every interpolated value back to the object.
 */
using Evtero;
using Evtero.Actions;
using Evtero.Scene;

namespace MinigameEngine.Infrastructure.Executor.CustomAction
{
    public class MoveToPosition : InterpolateAction<Vector2D>
    {
        private SceneObject source;
        private Vector2D dest;

        public MoveToPosition(SceneObject source, Vector2D dest)
        {
            this.source = source;
            this.dest = dest;
            ValueChange += (obj) => source.Model.Position = obj;
        }

        public override void Begin()
        {
            StartValue = source.Model.Position;
            base.Begin();
        }

        protected override void Update(float elapsedtime, float lastupdatetime)
        {
            // The end value is reassigned before every base update, so the destination is always
            // `dest`.
            EndValue = dest;
            base.Update(elapsedtime, lastupdatetime);
        }
    }
}
