/*
 * Chooses which reel action data builder handles spin requests, depending on respin state. The
 * choice is held in _currentActionDataBuilder. It is set when InitGame is entered, using the
 * response's respin flags, and whenever a "RespinBegin" or "RespinEnd" simple event arrives. On
 * entering BeginMakeRequest and on leaving MakeRequest, the request is forwarded to whichever
 * builder is current. Subscriptions are made in OnStart and removed in OnStop, which requires the
 * state machine to be an ExtendedRespinGameStateMachine<SpinResponseEx>.
 */
using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.MultiReelTypes.ReelActions;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.GameStateMachine.Respin;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.DefaultBehavior;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.ReelsActions
{
    internal class CashSlotMultiReelDataBuilderSelectorComponent : SlotComponentBase
    {
        /// <summary>
        /// Builder used outside respins.
        /// </summary>
        private readonly MultiReelActionDataBuilderPassiveLogicComponent _realActionDataBuilderPassiveLogicComponent;
        /// <summary>
        /// Builder used while a respin is running or has just finished.
        /// </summary>
        private readonly IconMultiReelActionDataBuilderPassiveLogicComponent _iconReelsActionDataBuilderPassiveLogicComponent;

        /// <summary>
        /// Null until InitGame is entered or a respin event arrives, so a request forwarded before
        /// then would dereference null.
        /// </summary>
        private ReelsActionDataBuilderPassiveLogicComponent _currentActionDataBuilder;

        public CashSlotMultiReelDataBuilderSelectorComponent(MultiReelActionDataBuilderPassiveLogicComponent realActionDataBuilderPassiveLogicComponent,
            IconMultiReelActionDataBuilderPassiveLogicComponent iconReelsActionDataBuilderPassiveLogicComponent)
        {
            _realActionDataBuilderPassiveLogicComponent = realActionDataBuilderPassiveLogicComponent;
            _iconReelsActionDataBuilderPassiveLogicComponent = iconReelsActionDataBuilderPassiveLogicComponent;
            _currentActionDataBuilder = null;
        }

        protected override void OnStart()
        {
            base.OnStart();

            // Throws InvalidCastException if the state machine is any other type.
            ExtendedRespinGameStateMachine<SpinResponseEx> gsm = (ExtendedRespinGameStateMachine<SpinResponseEx>) StateMachine;
            // Subscribed here so the builder is chosen on game init before any request is
            // forwarded.
            gsm.InitGame.ParamedEntering += OnChangeDataBuilder;
            gsm.BeginMakeRequest.ParamedEntering += MakeRequestOnParamedEntering;
            gsm.MakeRequest.ParamedExited += MakeRequestOnParamedExited;
        }

        protected override void OnStop()
        {
            ExtendedRespinGameStateMachine<SpinResponseEx> gsm = (ExtendedRespinGameStateMachine<SpinResponseEx>) StateMachine;
            // Removes the same three handlers before base.OnStop.
            gsm.BeginMakeRequest.ParamedEntering -= MakeRequestOnParamedEntering;
            gsm.MakeRequest.ParamedExited -= MakeRequestOnParamedExited;
            gsm.InitGame.ParamedEntering -= OnChangeDataBuilder;

            base.OnStop();
        }

        /// <summary>
        /// Picks the builder from the current response at game init.
        /// </summary>
        private void OnChangeDataBuilder(SpinResponseEx current, SpinResponseEx previous)
        {
            // Either respin flag selects the icon builder, so a response with IsRespinFinished
            // true still uses it. Only when both flags are false does the real builder apply.
            if (current.Respin.NextSpinWillBeRespin || current.Respin.IsRespinFinished)
            {
                // this is 2nd stage. We need to wait until 1st stage will apply icons before respin, so only after spin response we know real respin result.
                RespinBegin();
            }
            else
            {
                RespinEnd();
            }
        }

        private void RespinBegin()
        {
            _currentActionDataBuilder = _iconReelsActionDataBuilderPassiveLogicComponent;
        }

        private void RespinEnd()
        {
            _currentActionDataBuilder = _realActionDataBuilderPassiveLogicComponent;
        }

        protected override bool HandleEvent(IEvent e)
        {
            // Runtime events can switch the builder between inits, and the event is still passed
            // on to the base handler afterwards.
            if (e.IsSimpleEvent("RespinBegin"))
            {
                RespinBegin();
            }
            else if (e.IsSimpleEvent("RespinEnd"))
            {
                RespinEnd();
            }

            return base.HandleEvent(e);
        }

        private void MakeRequestOnParamedEntering(SpinResponseEx current, SpinResponseEx previous)
        {
            // Forwards the start of the request to the builder current at that moment.
            _currentActionDataBuilder.ProccessStartRequest(current, previous);
        }

        private void MakeRequestOnParamedExited(SpinResponseEx current, SpinResponseEx previous)
        {
            // Forwards the end of the request; a switch between entering and exiting sends start
            // and stop to different builders.
            _currentActionDataBuilder.ProccessStopRequest(current, previous);
        }
    }
}
