/*
 * Waits until the engine raises ReelStoped for the given reel; the wait action is made once and
 * returned by each Build.
 */
using Evtero.Actions;
using ReelsEngine;


namespace BRITEVEX.Machines.Slots.Components.Actions.Stop
{
		internal class WaitForReelStop : BaseAction
		{
				readonly AbstractIntervalAction _action;

				internal WaitForReelStop(ReelEngine engine, int reel)
				{
						_action = new WaitForAction<int>(engine, "ReelStoped", reel);
				}

				protected override AbstractIntervalAction Build()
				{
					return _action;
				}
		}
}
