/*
 * Stops every anticipator when the action runs, not when it is built. For each reel, and each
 * anticipation index whose reel list contains that reel, the activator is told to stop that pair.
 * A null activator makes the action do nothing.
 */
using System;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;
using Evtero.Actions;

namespace BRITEVEX.Machines.Slots.Components.Actions
{
	public class StopAnticipationAction : BaseAction
	{
		private readonly ReelEngine _engine;
		private readonly IReelAnimationActivator _anticipatorActivator;
		private readonly IAnticipationConfig _config;

		public StopAnticipationAction(ReelEngine engine, IReelAnimationActivator anticipatorActivator, IAnticipationConfig config)
		{
			_engine = engine;
			_anticipatorActivator = anticipatorActivator;
			_config = config;
		}

		protected override AbstractIntervalAction Build()
		{
			return new FuncAction(() =>
			{
				if (_anticipatorActivator == null) return;
				for (var reel = 0; reel < _engine.ReelConfig.ReelCount; reel++)
					for (var line = 0; line < _config.AnticipationIcons.Length; line++)
						if (Array.IndexOf(_config.AnticipationReels[line], reel) != -1)
							_anticipatorActivator.Stop(new ReelActivatorParameters(reel, line, -1, line));
			}, true);
		}
	}
}
