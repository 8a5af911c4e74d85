/*
 * Moves a node from one node's position toward another's, converting both into the moving node's
 * parent space. Start and end are set at Begin, and the end is refreshed before every update, so a
 * moving target is followed.
 */
using Evtero.Scene.V3;

namespace Evtero.Actions.Interval
{
	public class MoveFromToObjectAction : InterpolateAction<Vector2D>
	{
		private readonly AbstractNode _source;
		private readonly AbstractNode _from;
		private readonly AbstractNode _to;

		public MoveFromToObjectAction(AbstractNode source, AbstractNode from, AbstractNode to)
		{
			_source = source;
			_from = from;
			_to = to;
			ValueChange += position => { _source.TransformModel.Position = position; };
		}

		public override void Begin()
		{
			StartValue = InSourceSpace(WorldPosition(_from));
			EndValue = InSourceSpace(WorldPosition(_to));
			base.Begin();
		}

		protected override void Update(float elapsedtime, float lastupdatetime)
		{
			EndValue = InSourceSpace(WorldPosition(_to));
			base.Update(elapsedtime, lastupdatetime);
		}

		private static Vector2D WorldPosition(AbstractNode node)
		{
			// A node's position is in its parent's space, so converting through the parent gives
			// world coordinates, and a root node's position already is one.
			return node.Parent != null ? node.Parent.CalculateLocalToWorld(node.TransformModel.Position) : node.TransformModel.Position;
		}

		private Vector2D InSourceSpace(Vector2D world)
		{
			// A source without a parent takes the world coordinates as its own position.
			return _source.Parent != null ? _source.Parent.CalculateWorldToLocal(world) : world;
		}
	}
}
