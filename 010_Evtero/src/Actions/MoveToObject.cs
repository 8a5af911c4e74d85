/*
 * Moves one scene object toward another and writes each interpolated point into the source model's
 * position.
 */
using Evtero.Scene;

namespace Evtero.Actions
{
	public class MoveToObject : InterpolateAction<Vector2D>
	{
		readonly SceneObject _source;
		readonly SceneObject _dest;

		public MoveToObject (SceneObject source, SceneObject dest)
		{
			_source = source;
			_dest = dest;
			ValueChange += obj => { _source.Model.Position = obj; };
		}

		public override void Begin ()
		{
			StartValue = _source.Model.Position;
			base.Begin ();
		}

		protected override void Update (float elapsedtime, float lastupdatetime)
		{
			var root = _source.Parent as SceneObject;
			// Recomputed on every Update, so a moving destination is followed. The destination's
			// world position is converted into the local space of the source's parent, which must
			// be a SceneObject.
			EndValue = root.TransformWorldToLocal (_dest.Model.worldPosition);
			base.Update (elapsedtime, lastupdatetime);
		}
	}
}
