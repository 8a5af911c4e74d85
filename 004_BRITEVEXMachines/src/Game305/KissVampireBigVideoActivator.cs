/*
 * Drives per-icon video states on one container scene object by posting state names to its state
 * machine. Start builds the state name from the icon and animation parameters. Stop always returns
 * the container to "default". The duration is read from that same state's enter action.
 */
using Evtero.Events;
using Evtero.Scene;
using Evtero.States;
using ReelsEngine;
using ReelsEngine.ReelsSceneObjects;

namespace BRITEVEX.Machines.Slots.Games.Game305
{
	internal class KissVampireBigVideoActivator: IReelAnimationActivator
	{
		private readonly SceneObject _videoContainer;

		public ReelEngine Engine { get; set;}

		public KissVampireBigVideoActivator(SceneObject videoContainer, ReelEngine engine)
		{
			_videoContainer = videoContainer;
			Engine = engine;
		}

		public void Start(IReelActivatorParameters parameters)
		{
			_videoContainer.StateMachine.PostEvent(new ParamEvent<Evtero.FastString>(GetStateName(parameters)));
		}

		public void Stop(IReelActivatorParameters parameters)
		{
			_videoContainer.StateMachine.PostEvent(new ParamEvent<Evtero.FastString>("default"));
		}

		public float AnimationDuration(IReelActivatorParameters parameters)
		{
			var state = _videoContainer.StateMachine.FindStateById<State>(GetStateName(parameters));
			// Returns 0 when the container has no state with that name or the state has no enter
			// action, so callers get a zero-length animation rather than an error.
			return state == null || state.EnterAction == null ? 0 : state.EnterAction.Duration;
		}

		/// <summary>
		/// The last decimal digit of AnimationNumber is the type, and the remaining digits are the
		/// number. For example, AnimationNumber 23 with IconIndex 7, reel 1 and position 0 gives
		/// animType 3, animNumber 2 and the name "icon_7_1_0_2_3".
		/// </summary>
		private static string GetStateName(IReelActivatorParameters parameters)
		{
			var animType = parameters.AnimationNumber % 10;
			var animNumber = (parameters.AnimationNumber - animType) / 10;
			return string.Format("icon_{0}_{1}_{2}_{3}_{4}", parameters.IconIndex, parameters.ReelNumber, parameters.IconPosition, animNumber, animType);
		}
	}
}
