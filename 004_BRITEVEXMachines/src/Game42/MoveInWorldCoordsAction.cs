/*
 * Moves an object's local position in a straight line from one object's world position to
 * another's. The start is fixed at Begin, but the end is recomputed on every Update, so a moving
 * target is followed. Both points are converted into the moved object's parent space because
 * ValueChange writes Model.Position.
 */
using Evtero;
using Evtero.Actions;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Games.Game42
{
	class MoveInWorldCoordsAction : InterpolateAction<Vector2D>
	{
		readonly SceneObject _source, _from, _to;

		public MoveInWorldCoordsAction(SceneObject source, SceneObject from, SceneObject to)
		{
			_source = source;
			_from = from;
			_to = to;
			ValueChange += (obj) => _source.Model.Position = obj;
			InterpolateFunction = Vector2D.LinearInterpolation;
		}

		public override void Begin()
		{
			StartValue = _source.SceneParent.TransformWorldToLocal(_from.Model.WorldPosition);
			base.Begin();
		}

		protected override void Update(float elapsedtime, float lastupdatetime)
		{
			EndValue = _source.SceneParent.TransformWorldToLocal(_to.Model.WorldPosition);
			base.Update(elapsedtime, lastupdatetime);
		}
	}
}
