/*
 * Wraps a single engine Stop call, for one reel and the icons it should show, into an action so
 * the stop can be placed in a series with delays and other steps.
 */
using System.Collections.Generic;
using Evtero.Actions;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components.ImmediatelyStop;


namespace BRITEVEX.Machines.Slots.Components.Actions.Stop
{
		internal class ReelStopAction : BaseAction
		{
				ReelEngine _engine;
				int _reelId;
				private readonly IEnumerable<int> _iconsOnReel;

				internal ReelStopAction(ReelEngine engine, int reelId, IEnumerable<int> iconsOnReel)
				{
						_engine = engine;
						_reelId = reelId;
						_iconsOnReel = iconsOnReel;
				}

				protected override AbstractIntervalAction Build()
				{
					return new FuncAction(() => _engine.Stop(_reelId, _iconsOnReel ),true);
				}
		}
}
