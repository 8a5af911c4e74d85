/*
 * Installs GiantWolfActionPlanBuilder as the environment's action plan builder at initialization.
 * It is wired to the environment's reel engine, line model, line renderer and its anticipator,
 * wild and feature activators. It also gets the configured wild and scatter icons and a wild
 * enumerator sized by Params.WildSize.
 */
using ReelsEngine;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game312
{
    public class GiantWolfActionPlanBuilderComponent : ActionPlanBuilderComponent
    {
        protected override void OnInitialize()
        {
            // The activators are read from GameEnvironment at this moment, so components that set
            // them must have initialized first.
            GameEnvironment.ActionPlanBuilder = new GiantWolfActionPlanBuilder(
                                                    GameEnvironment.ReelEngine,
                                                    GameEnvironment.LineModel,
                                                    GameEnvironment.LineRenderObject,
                                                    "",
                                                    GameEnvironment.AnticipatorActivator,
                                                    GameEnvironment.WildActivator,
                                                    GameEnvironment.FeatureActivator,
                                                    Params.WildIcons,
                                                    Params.ScatterIcons,
                                                    new BaseWildEnumerator(Params.WildSize));
        }
    }
}
