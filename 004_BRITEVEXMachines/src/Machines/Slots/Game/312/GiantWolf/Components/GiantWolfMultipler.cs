/*
 * Builds action sequences that show a multiplier and fly a particle to a destination object. The
 * constructor finds the text, size and placeholder objects under the root by name. InitParticle
 * must run before MoveParticle, because it supplies the particle and the destination. Show
 * positions the size object and posts the text and size states together. It waits for the text
 * state's duration and then returns the text to default.
 */
using Evtero;
using Evtero.Actions;
using Evtero.Ext;
using Evtero.Scene;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.StateMachine;

namespace BRITEVEX.Machines.Slots.Games.Game312
{
	public class GiantWolfMultipler
	{
		private readonly ComplexGameComponent _root;

		private SceneObject _multiplierText;
		private SceneObject _multiplierSize;

		private SceneObject _particle;
		private SceneObject _placeholder;
		private SceneObject _destObject;

		internal GiantWolfMultipler(ComplexGameComponent root)
		{
			_root = root;

			_multiplierText = root.BFSearch<SceneObject>("rt_mc");
			_multiplierSize = root.BFSearch<SceneObject>("RT_texture");
			_placeholder = root.BFSearch<SceneObject>("party_placeholder");
		}

		internal void InitParticle(SceneObject destObject)
		{
			_destObject = destObject;

			// Later calls only replace the destination, so the particle is reparented and layered
			// once.
			if (_particle != null)
				return;

			_particle = _root.BFSearch<SceneObject>("party");
			_particle.SceneParent.RemoveChild(_particle,ComponentRemoveMode.KeepChildren);

			destObject.SceneParent.AddChild(_particle);
			// Drawn one step above the destination.
			_particle.DrawOrder = destObject.DrawOrder + 1;
		}

		internal AbstractIntervalAction Show(int value, Size size, Vector2D position)
		{
			var textState = $"x{value}";
			// For value 5 and a 120x40 size, the posted states are x5 and 120x40.
			var sizeState = $"{size.Width}x{size.Height}";

			_multiplierSize.Model.Position = position;

			return new SequenceAction(
				new ParallelAction(
					new FuncAction(() => _multiplierText.PostStateMachineEvent(textState)),
					new FuncAction(() => _multiplierSize.PostStateMachineEvent(sizeState)),
					ActionPlans.Delay(_multiplierText.FindStateDuration(textState))
				),
				new FuncAction(() => _multiplierText.PostStateMachineEvent("default"))
			);
		}

		internal AbstractIntervalAction MoveParticle()
		{
			return new SequenceAction(
				new FuncAction(() => _particle.PostStateMachineEvent("anim")),
				new MoveParticleAction(_particle,_placeholder,_destObject),
				new FuncAction(() => _particle.PostStateMachineEvent("default"))
				);
		}

		private class MoveParticleAction : InterpolateAction<Vector2D>
		{
			private readonly SceneObject _source;
			private readonly SceneObject _from;
			private readonly SceneObject _to;
			private readonly Vector2D _offset;

			public MoveParticleAction(SceneObject source, SceneObject from, SceneObject to)
			{
				_source = source;
				_from = from;
				_to = to;

				// Shifts the end point right by the destination's width.
				_offset = new Vector2D(to.Model.Size.Width, 0);

				ValueChange += obj => { _source.Model.Position = obj; };

				InterpolateFunction = Vector2D.LinearInterpolation;
				Duration = 500;
			}

			public override void Begin()
			{
				// Read once at start: the placeholder's world position, converted into the
				// particle parent's local space.
				StartValue = _source.SceneParent.TransformWorldToLocal(_from.Model.WorldPosition);

				base.Begin();
			}

			protected override void Update(float elapsedtime, float lastupdatetime)
			{
				// Recomputed on every update so the end follows the destination if it moves during
				// the flight.
				EndValue = _source.SceneParent.TransformWorldToLocal(_to.Model.WorldPosition) + _offset;

				base.Update(elapsedtime, lastupdatetime);
			}
		}
	}
}
