/*
 * Waits until the engine component leaves the Animating state, or until the delay duration runs
 * out, whichever comes first. When the wait ends because of the timeout, it logs a debug line.
 */
using Evtero.Actions.Interval;
using SYDENOR.Common.Logging;
using BRITEVEX.AnimationActions;
using BRITEVEX.Machines.Slots.Games.Common.EventSystem;
using BRITEVEX.Machines.Slots.Games.Common.IconReels;
using XLog;
using BaseEngineEventSystemComponent = BRITEVEX.Machines.Slots.Games.Common.EventSystem.BaseEngineEventSystemComponent;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.Actions
{
    public class WaitImmediatelyStopToStopAction : DelayAction
    {
        readonly BaseEngineEventSystemComponent _engineComponent;

        private static readonly Logger Log = LogManager.Default.GetLogger("WaitImmediatelyStopToStopAction");

        public WaitImmediatelyStopToStopAction(int duration, BaseEngineEventSystemComponent engineComponent)
                    : base (duration)
        {
            _engineComponent = engineComponent;
        }

        protected override bool Update(float elapsedtime, float lastupdatetime)
        {
            // The base delay is advanced on every frame, even when the state check alone would
            // already end the action. This keeps the timeout counting and logged.
            var doEndBeforeToken = base.Update(elapsedtime, lastupdatetime);
            if (doEndBeforeToken)
            {
                Log.Debug(LogCategory.Machine, $"WaitImmediatelyStopToStopAction. Skip by timeout");
            }

            // Once the state is anything other than Animating, the action ends on this frame
            // without waiting for the duration.
            return (_engineComponent.StateEngine != IconReelSlotState.Animating) || doEndBeforeToken;
        }
    }
}
