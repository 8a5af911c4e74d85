/*
 * On initialization, installs the Spinovations action plan builder as the environment's builder.
 * It wires in the reel engine, line model, line renderer, the three animation activators, the wild
 * and scatter symbol lists from Params, and the minigame component passed to the constructor, so
 * that scatter wins can start the minigame when their animation ends.
 */
using Evtero;
using ReelsEngine;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game40
{
    internal class SpinovationsActionPlanBuilderComponent : ActionPlanBuilderComponent
    {
        private readonly SpinovationsScatterMinigameComponent _minigameComponent;

        public SpinovationsActionPlanBuilderComponent(SpinovationsScatterMinigameComponent minigameComponent)
        {
            _minigameComponent = minigameComponent;
        }

        protected override void OnInitialize()
        {
            GameEnvironment.ActionPlanBuilder = new SpinovationsActionPlanBuilder(GameEnvironment.ReelEngine, GameEnvironment.LineModel, GameEnvironment.LineRenderObject, (FastString)string.Empty, GameEnvironment.AnticipatorActivator, GameEnvironment.WildActivator, GameEnvironment.FeatureActivator, Params.WildIcons, Params.ScatterIcons, new BaseWildEnumerator(1), _minigameComponent);
        }
    }
}
