/*
 * Wraps an action so the bottom panel is disabled while the big video decoder for a valid super
 * stack is prepared, then enabled again before the wrapped action. For an invalid stack, only an
 * empty action sits between the disable and enable steps.
 */
using Evtero;
using Evtero.Actions;
using ReelsEngine;

namespace BRITEVEX.Machines
{
	namespace Slots.Games.Common
	{
		namespace BigVideo
		{
			public static class BigVideoUtils
			{
				public static AbstractIntervalAction AppendDecodeAction(this AbstractIntervalAction baseAction, SuperStackDescription superStack, MachinesEventAggregator aggregator, BigVideoSceneObject bigVideo)
				{
					return
						new SeriesAction(
							new FuncAction(() => { aggregator.DisableBottomPanel.OnNext(Unit.Nothing); }),
							superStack.IsValid
								? bigVideo.GetPrepareAction(new BigVideoParameters(superStack))
								: new EmptyAction(),
							new FuncAction(() => { aggregator.EnableBottomPanel.OnNext(Unit.Nothing); }),
							baseAction);
				}
			}
		}
	}
}
