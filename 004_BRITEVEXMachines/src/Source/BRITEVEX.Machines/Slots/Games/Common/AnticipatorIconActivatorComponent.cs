/*
 * Sets the environment's anticipator activator to a composite that drives both the activator the
 * base component builds from the root scene and an AnticipateIconActivator.
 */
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Common
{
    class AnticipatorIconActivatorComponent : AnticipatorActivatorComponent
    {
        protected override void OnInitialize()
        {
            GameEnvironment.AnticipatorActivator = CreateAnticipatorActivator();
        }

        private IReelAnimationActivator CreateAnticipatorActivator()
        {
            // The "antisipation" name matches the action key AnticipationIconModel registers on
            // the icon.
            return new CompositeReelAnimationActivator(CreateAnticipatorActivator(GameEnvironment.RootScene),
                                                       new AnticipateIconActivator(GameEnvironment, "antisipation"));
        }
    }
}
