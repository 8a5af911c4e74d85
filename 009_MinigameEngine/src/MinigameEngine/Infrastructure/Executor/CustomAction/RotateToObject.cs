/*
 * Interpolates an object's skew toward an angle that points it at another object. The angle is
 * computed once, from both objects' positions when the action begins.
 */
using System;
using Evtero;
using Evtero.Actions;
using Evtero.Scene;

namespace MinigameEngine.Infrastructure.Executor.CustomAction
{
    public class RotateToObject : InterpolateAction<Vector2D>
    {
        private readonly SceneObject _source;
        private readonly SceneObject _destination;

        public RotateToObject(SceneObject source, SceneObject destination)
        {
            _source = source;
            _destination = destination;
            ValueChange += (obj) => _source.Model.Skew = obj;
        }

        public override void Begin()
        {
            StartValue = _source.Model.Skew;
            var dx = -(_source.Model.Position.X - _destination.Model.Position.X);
            var dy = (_source.Model.Position.Y - _destination.Model.Position.Y);
            // Atan2 of (dx, dy) in degrees, truncated to an int: a source at (0,0) and a
            // destination at (10,0) give 90, and a destination at (0,10) gives 180.
            var angle = (int) (Math.Atan2(dx, dy)*(180/Math.PI));
            // Both skew components receive the same angle.
            EndValue = new Vector2D(angle, angle);
            base.Begin();
        }
    }
}
