/*
 * Drives the promo indicator panel by posting state machine events, and skips the event when the
 * panel is already in the target state.
 */
using System.Linq;
using BRITEVEX.Machines.Slots.Components.Promotions.Common;

namespace BRITEVEX.Machines.Slots.Components.Promotions.StickyWilds
{
    // ReSharper disable once ClassNeverInstantiated.Global
    internal class StickyWildsPromotionPanelView : PromoPanelViewBase
    {
        private const string StickyWildsPromotionPanelId = "scatter_promo_indicator";

        public StickyWildsPromotionPanelView(Evtero.Scene.V3.ContainerNode scene)
            : base(scene, StickyWildsPromotionPanelId)
        {
        }

        public void Show()
        {
            // "start" is posted only if no active state has the id "show", so repeated Show calls
            // don't restart the transition.
            if (Panel.StateMachine.GetActiveStates().All(state => state.Id != "show"))
            {
                Panel.PostStateMachineEvent("start");
            }
        }

        public void Hide()
        {
            if (Panel.StateMachine.GetActiveStates().All(state => state.Id != "default"))
            {
                Panel.PostStateMachineEvent("end");
            }
        }
    }
}
