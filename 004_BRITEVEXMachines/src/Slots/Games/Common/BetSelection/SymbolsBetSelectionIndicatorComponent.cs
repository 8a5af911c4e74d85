/*
 * Plays the animation on the bet selection indicator's "items" node that matches the selected bet
 * range index.
 */
using Core.Controllers.Infra.Events;
using Evtero.Ext;
using BRITEVEX.SlotEventDispatcher;
using BRITEVEX.SlotEventDispatcher.EventData;

namespace BRITEVEX.Machines.Slots.Games.Common.BetSelection
{
    internal class SymbolsBetSelectionIndicatorComponent : BetSelectionIndicatorComponent
    {
        protected Evtero.Scene.V3.ControlNode SymbolsItems;

        protected override void OnInitialize()
        {
            base.OnInitialize();
            SymbolsItems = BetSelectionIndicatorPanel.FindById<Evtero.Scene.V3.ControlNode>("items");
        }

        protected override bool HandleEvent(IEvent e)
        {
            // Both the initial and the changed index events post "anim" plus the index, for
            // example "anim3" for index 3, and return false. Any other event goes to the base
            // handler.
            if (e.IsSimpleEvent("InitBetRangeSelectedIndexEvent") || e.IsSimpleEvent("BetRangeSelectedIndexChangedEvent"))
            {
                IntEventData index = (IntEventData)((SimpleEventWithId)e).Data;
                SymbolsItems.PostStateMachineEvent($"anim{index.Value}");
                return false;
            }
            return base.HandleEvent(e);
        }
    }
}
