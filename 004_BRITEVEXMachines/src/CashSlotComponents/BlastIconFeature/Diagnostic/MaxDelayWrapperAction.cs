/*
 * Guards an animation against hanging by running it in parallel with a delay. The wrapper finishes
 * as soon as either child is done. On any update where the delay is done, it logs the serialized
 * wrapped action as a freeze. It then throws when doThrow is set, and otherwise dispatches
 * "BlastIconFreeze".
 */
using XLog;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Newtonsoft.Json;
using BRITEVEX.AnimationActions;
using BRITEVEX.SlotEventDispatcher;
using AppException = Core.AppException;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.BlastIconFeature.Diagnostic
{
	public class MaxDelayWrapperAction : ParallelInterval
	{
		static readonly Logger Log = LogManager.Default.GetLogger("MaxDelayWrapperAction");

		private readonly string _logMessage;
		private readonly bool _doThrow;
		private readonly ISlotEventDispatcher _dispatcher;

		public MaxDelayWrapperAction(AbstractIntervalAction action, int delay, ISlotEventDispatcher dispatcher, string logMessage, bool doThrow = false)
			: base(action, new DelayAction(delay))
		{
			_logMessage = logMessage;
			_dispatcher = dispatcher;
			_doThrow = doThrow;
		}

		protected override void Update(float elapsedtime, float lastupdatetime)
		{
			var ret = false;
			for (int i = 0; i < ChildActions.Count; i++)
			{
				ChildActions[i].Step(lastupdatetime);
				ret |= ChildActions[i].IsDone;
			}

			// Index 1 is the DelayAction passed second to the base constructor. When both children
			// finish on the same update, the freeze is still reported.
			if (ChildActions[1].IsDone)
			{
				var action = JsonConvert.SerializeObject(ChildActions[0]);
				Log.ErrorFormat("Freeze was detected in action {0}. Message: {1}", action, _logMessage);
				if (_doThrow)
				{
					throw new AppException("Freeze during animation");
				}

				_dispatcher.Dispatch(new SimpleEventWithId("BlastIconFreeze"));

			}
			_anyDone = ret;
		}

		public override void Begin()
		{
			// Reset on Begin so a reused instance does not finish at once.
			_anyDone = false;
			base.Begin();
		}

		protected override bool Finished()
		{
			return _anyDone;
		}

		private bool _anyDone;
	}
}
