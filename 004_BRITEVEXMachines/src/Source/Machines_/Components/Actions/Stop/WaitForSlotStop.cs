/*
 * Waits until the engine raises SlotsStoped; the wait action is made once and returned by each
 * Build.
 */
using Evtero.Actions;
using ReelsEngine;


namespace BRITEVEX.Machines.Slots.Components.Actions.Stop
{
		internal class WaitForSlotStop : BaseAction
		{
				readonly AbstractIntervalAction _action;

				internal WaitForSlotStop(ReelEngine engine)
				{
						_action = new WaitForAction(engine, "SlotsStoped");
				}

				protected override AbstractIntervalAction Build()
				{
						return _action;
				}
		}
}
