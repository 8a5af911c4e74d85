/*
 * Postpones composite handling without ever enabling or disabling panels.
 */
using Core.Controllers.Infra.Events;
using Evtero;

namespace BRITEVEX.Machines.Slots.Components.Composite
{
    internal class PostponedCompositePanelessEventHandlerComponent : PostponedCompositeEventHandlerComponent
    {
        public PostponedCompositePanelessEventHandlerComponent(ComponentFactory componentContext, MachinesEventAggregator eventAggregator, Game game, PostponedConditionComponent conditionSource) : base(componentContext, eventAggregator, game, conditionSource)
        {
        }

        protected override void EnablePanels()
        {
        }

        protected override void DisablePanels()
        {
        }
    }
}
