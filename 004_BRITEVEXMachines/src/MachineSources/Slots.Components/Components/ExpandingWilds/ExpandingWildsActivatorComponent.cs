/*
 * Builds the wild activator from the environment's icon model, which must be an
 * ExpandingWildsIconModel, at initialization, and gives it the reel engine only at start.
 */
namespace BRITEVEX.Machines.Slots.Components.ExpandingWilds
{
    internal class ExpandingWildsActivatorComponent : WildActivatorComponent
    {
        protected override void OnInitialize()
        {
            GameEnvironment.WildActivator = new ExpandingWildsActivator((ExpandingWildsIconModel) GameEnvironment.IconModel);
        }


        protected override void OnStart()
        {
            GameEnvironment.WildActivator.Engine = GameEnvironment.ReelEngine;
        }
    }
}
