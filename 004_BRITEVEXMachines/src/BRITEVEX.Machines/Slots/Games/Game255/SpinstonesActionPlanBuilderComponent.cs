/*
 * During initialization, replaces the shared game environment's action plan builder with a
 * Spinstones builder wired from the environment's engine, line, and activator objects plus this
 * component's wild and scatter settings.
 */
using Autofac;
using BRITEVEX.Machines.Slots.Components;
using Evtero;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Game255
{
    public class SpinstonesActionBlanBuilderComponent : ActionPlanBuilderComponent
    {
        protected override void OnInitialize()
        {
            // Each initialization creates a new builder and a new wild enumerator sized by
            // Params.WildSize.
            GameEnvironment.ActionPlanBuilder = new SpinstonesActionPlanBuilder(GameEnvironment.ReelEngine, GameEnvironment.LineModel, GameEnvironment.LineRenderObject, (FastString)"", GameEnvironment.AnticipatorActivator, GameEnvironment.WildActivator, GameEnvironment.FeatureActivator, Params.WildIcons, Params.ScatterIcons, new BaseWildEnumerator(Params.WildSize));
        }
    }
}
