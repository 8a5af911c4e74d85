/*
 * Moves a node with linear interpolation toward another node's world origin, converted into the
 * moving node's parent space. The start is read at Begin, and the end is recomputed before every
 * update, so a moving target is followed.
 */
using Evtero.Scene.V3;

namespace Evtero.Actions
{
	public class MoveToNode : InterpolateAction<Vector2D>
	{
		readonly AbstractNode _source;
		readonly AbstractNode _dest;

		public MoveToNode (AbstractNode source, AbstractNode dest)
		{
			_source = source;
			_dest = dest;
			InterpolateFunction = Vector2D.LinearInterpolation;
			ValueChange += position => { _source.TransformModel.Position = position; };
		}

		public override void Begin ()
		{
			StartValue = _source.TransformModel.Position;
			EndValue = DestinationInParentSpace ();
			base.Begin ();
		}

		protected override void Update (float elapsedtime, float lastupdatetime)
		{
			EndValue = DestinationInParentSpace ();
			base.Update (elapsedtime, lastupdatetime);
		}

		Vector2D DestinationInParentSpace ()
		{
			var world = _dest.CalculateLocalToWorld (Vector2D.Zero);
			// A source without a parent uses the world coordinates directly.
			return _source.Parent != null ? _source.Parent.CalculateWorldToLocal (world) : world;
		}
	}
}
