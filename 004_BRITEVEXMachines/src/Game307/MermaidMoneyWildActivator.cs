/*
 * Plays game 307 wild animations through two receiver objects per reel and one shared animation
 * object per wild icon. Start positions and triggers a receiver only for the cycle animation. Stop
 * resets the receiver and the animation to "default" for any animation number. AnimationDuration
 * reports the length of the "anim" state.
 */
using Evtero.Events;
using Evtero.Scene;
using Evtero.States;
using ReelsEngine;
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Game307
{
	public class MermaidMoneyWildActivator : IReelAnimationActivator
	{
		// First is orange icon receiver (top), second is green one (bottom)
		private readonly SceneObject[][] _receivers;
		/// <summary>
		/// Maps each wild icon index to its animation object. Icons that share an animation map to
		/// the same instance.
		/// </summary>
		private readonly Dictionary<int, SceneObject> _animations;
		private readonly Evtero.Vector2D _symbolSize;

		public MermaidMoneyWildActivator(SceneObject[][] receivers, Dictionary<int, SceneObject> animations, Evtero.Vector2D symbolSize)
		{
			_receivers = receivers;
			_animations = animations;
			_symbolSize = symbolSize;
		}

		public ReelEngine Engine { get; set; }

		public void Start(IReelActivatorParameters parameters)
		{
			// cycle animations
			if (parameters.AnimationNumber == WildActivator.CycleAnimation &&
				parameters.ReelNumber < _receivers.Length &&
				_animations.ContainsKey(parameters.IconIndex))
			{
				// A positive IconPosition selects receiver 0 (top), and zero or a negative
				// position selects receiver 1. Only the upper bound of ReelNumber is checked.
				SceneObject receiver = _receivers[parameters.ReelNumber][parameters.IconPosition > 0 ? 0 : 1];
				// The vertical offset is one symbol height per position step. For example, with a
				// symbol height of 150, position 1 gives 150 and position -1 gives -150. The
				// result becomes the receiver's Y coordinate, and its X is kept.
				float x = _symbolSize.Y * parameters.IconPosition;
				receiver.Model.Position = new Evtero.Vector2D(receiver.Model.Position.X, x);
				receiver.StateMachine.PostEvent(new ParamEvent<Evtero.FastString>("icon_" + parameters.IconIndex.ToString()));
				// The shared animation object receives "default" and then "anim".
				_animations[parameters.IconIndex].StateMachine.PostEvent(new ParamEvent<Evtero.FastString>("default"));
				_animations[parameters.IconIndex].StateMachine.PostEvent(new ParamEvent<Evtero.FastString>("anim"));
			}
		}

		public void Stop(IReelActivatorParameters parameters)
		{
			// stop all activity
			if (parameters.ReelNumber < _receivers.Length &&
				_animations.ContainsKey(parameters.IconIndex))
			{
				SceneObject receiver = _receivers[parameters.ReelNumber][parameters.IconPosition > 0 ? 0 : 1];
				receiver.StateMachine.PostEvent(new ParamEvent<Evtero.FastString>("default"));
				_animations[parameters.IconIndex].StateMachine.PostEvent(new ParamEvent<Evtero.FastString>("default"));
			}
		}

		public float AnimationDuration(IReelActivatorParameters parameters)
		{
			// Non-cycle animations, unknown icons and a missing "anim" state all report 0.
			if (parameters.AnimationNumber == WildActivator.CycleAnimation &&
				_animations.ContainsKey(parameters.IconIndex))
			{
				var state = _animations[parameters.IconIndex].StateMachine.FindStateById<State>("anim");
				if (state != null)
					return state.EnterAction.Duration;
			}
			return 0;
		}
	}
}
