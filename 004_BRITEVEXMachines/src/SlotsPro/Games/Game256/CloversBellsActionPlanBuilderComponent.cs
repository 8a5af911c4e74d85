/*
 * Installs a CloversBellsActionPlanBuilder as the game's action plan builder when the component
 * initializes. It wires in the engine, line, renderer and activator services from GameEnvironment,
 * the wild and scatter icons from Params, and a wild enumerator built with a fixed argument of 1.
 */
using ReelsEngine;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Shared.Common;
using Evtero;

namespace BRITEVEX.Machines.Slots.Games.Game256
{
    public class CloversBellsActionPlanBuilderComponent : RegularWildActionPlanBuilderComponent
    {
        protected override void OnInitialize()
        {
            // Assigning here replaces any builder set earlier, so later plan building uses this
            // instance.
            GameEnvironment.ActionPlanBuilder = new CloversBellsActionPlanBuilder(
                GameEnvironment.ReelEngine,
                GameEnvironment.LineModel,
                GameEnvironment.LineRenderObject,
                (FastString)string.Empty,
                GameEnvironment.AnticipatorActivator,
                GameEnvironment.WildActivator,
                GameEnvironment.FeatureActivator,
                Params.WildIcons,
                Params.ScatterIcons,
                new BaseWildEnumerator(1));
        }
    }
}
