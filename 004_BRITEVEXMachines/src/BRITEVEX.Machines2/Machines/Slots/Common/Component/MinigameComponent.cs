/*
 * Announces minigame starts and ends through the slot event dispatcher, tagging each event with a
 * feature id from the minigame manager feature. A start is announced whenever the scatter state is
 * entered with parameters. A ScatterMinigameEndedEvent first announces the end of the last
 * feature. If another feature is queued, it then announces the start of the next one straight
 * away, so queued minigames chain without going back through the scatter state.
 */
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Events;
using BRITEVEX.SlotEventDispatcher.EventData;
using BRITEVEX.Machines.Controllers.Events;

namespace BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Component
{
    internal class MinigameComponent : SlotComponentBase
    {
        /// <summary>
        /// Looked up once in the constructor by FeatureKey.MinigameManagerId and used for every
        /// later start and end id.
        /// </summary>
        readonly IManageableFeature _manageableFeature;
        public MinigameComponent(IManageableFeatureProvider manageableFeatureProvider)
        {
            _manageableFeature = manageableFeatureProvider.GetFeatureById(FeatureKey.MinigameManagerId);
        }

        protected override void OnStart()
        {
            base.OnStart();
            // Subscribed in OnStart and removed in OnStop, so minigame starts are announced only
            // while the component is running.
            GameEnvironment.GameStateMachine.Scatter.ParamedEntered += MinigameStarted;
        }

        protected override void OnStop()
        {
            GameEnvironment.GameStateMachine.Scatter.ParamedEntered -= MinigameStarted;
            base.OnStop();
        }

        protected override bool HandleEvent(global::Core.Controllers.Infra.Events.IEvent e)
        {
            // The component only reacts to this event; every event, including this one, still goes
            // on to the base handler.
            if(e is ScatterMinigameEndedEvent)
                MinigameEnd();

            return base.HandleEvent(e);
        }

        void MinigameEnd()
        {
            MinigameEnded(CurrentResponse,PreviousResponse);
            // The end is dispatched before this check, so listeners always see the finished
            // feature's end before the next feature's start.
            if (_manageableFeature.HasNextFeature)
                MinigameStarted(CurrentResponse,PreviousResponse);
        }

        void MinigameStarted(SpinResponseEx current, SpinResponseEx previous)
        {
            GameEnvironment.SlotEventDispatcher.Dispatch(new SlotStateBaseEvent("MinigameStartedEvent", current, previous, new IntEventData(_manageableFeature.GetNextFeature.Id)));
        }

        void MinigameEnded(SpinResponseEx current, SpinResponseEx previous)
        {
            GameEnvironment.SlotEventDispatcher.Dispatch(new SlotStateBaseEvent("MinigameEndedEvent", current, previous, new IntEventData(_manageableFeature.GetLastFeature.Id)));
        }
    }
}
