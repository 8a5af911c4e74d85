/*
 * Plays a named animation on one stopped reel icon and stops it on every row of that reel. The
 * last parameters are kept so that each new Start first stops the reel animated before it.
 * AnimationDuration reads the length of the icon's action with the same name.
 */
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Scene.V3;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components.Infra;

namespace BRITEVEX.Machines.Slots.Components
{
	internal class AnticipateIconActivator : IReelAnimationActivator
	{
		public ReelEngine Engine { get; set; }
		private readonly GameEnvironment _gameEnvironment;
		private readonly string _animationName;
		private readonly int _countRows;
		
		private IReelActivatorParameters _previousParameters;

		public AnticipateIconActivator(GameEnvironment gameEnvironment, string animationName)
		{
			_gameEnvironment = gameEnvironment;
			_animationName = animationName;
			
			
			// The row count is read once from ReelConfig.LineCount and bounds the loop in Stop.
			_countRows = _gameEnvironment.ReelConfig.LineCount;
		}

		public void Start(IReelActivatorParameters parameters)
		{
			// Stopping the previous reel first means only one reel runs the animation at a time.
			if (_previousParameters != null)
			{
				Stop(_previousParameters);
			}
			var entity = _gameEnvironment.ReelEngine.GetStopedEntity(parameters.ReelNumber, parameters.IconPosition);
			if (entity != null)
			{
				_gameEnvironment.ReelEngine.StartAnimation(entity, _animationName);
			}
			_previousParameters = parameters;
		}

		public void Stop(IReelActivatorParameters parameters)
		{
			// Stops the animation on every row of the reel, not only the position that Start used.
			for (int i = 0; i < _countRows; i++)
			{
				var entity = _gameEnvironment.ReelEngine.GetStopedEntity(parameters.ReelNumber, i);
				if (entity != null)
				{
					_gameEnvironment.ReelEngine.StopAnimation(entity, _animationName);
				}
			}

			_previousParameters = null;
		}

		/// <summary>
		/// Returns 0 when the icon is missing or has no action with this name. It looks the icon up
		/// by IconIndex, whereas Start uses IconPosition.
		/// </summary>
		public int AnimationDuration(IReelActivatorParameters parameters)
		{
			var icon = _gameEnvironment.IconModel.Icon(parameters.ReelNumber, parameters.IconIndex);
			AbstractAction action;
			if (icon != null && ((ControlNode)icon).Actions.TryGetValue(_animationName, out action))
			{
				var interval = action as AbstractIntervalAction;
				return interval.DurationInMilliseconds;
			}
			return 0;
		}
	}
}
