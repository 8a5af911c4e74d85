/*
 * Starts the reels one after another: each reel gets the configured start delay followed by a
 * start call with its own speed and direction. The sequence then waits for the engine's
 * "SlotsAccelerated" signal before it completes.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;

namespace BRITEVEX.Machines.Slots.Components.Actions
{
	public class SpinAction : BaseAction
	{
		private readonly ReelEngine _engine;
		private readonly ISpinConfig _spinConfig;

		public SpinAction(ReelEngine engine, ISpinConfig spinConfig)
		{
			_engine = engine;
			_spinConfig = spinConfig;
		}

		protected override AbstractIntervalAction Build()
		{
			var actions = new List<AbstractIntervalAction>();
			for (var i = 0; i < _engine.InternalConfig.ReelCount; i++)
			{
				actions.Add(new DelayAction(_spinConfig.SpinStartDelay));
				actions.Add(Spin(i));
			}

			actions.Add(new WaitForAction(_engine, "SlotsAccelerated"));

			return new SequenceAction(actions);
		}

		protected AbstractIntervalAction Spin(int reel)
		{
			// The velocity has only a second component, speed times this reel's direction entry,
			// so Directions needs one entry per reel; e.g. speed 10 with direction -1 gives (0,
			// -10).
			return new FuncAction(() => _engine.Start(reel, new Vector2D(0, _spinConfig.SpinSpeed * _spinConfig.Directions[reel]), _spinConfig.AccelerationDuration), true);
		}
	}
}
