/*
 * Replaces the environment's action plan builder with a FlamingoActionPlanBuilder when the
 * component initializes. The builder is wired from the environment's reel engine, line model, line
 * renderer and activators, together with the wild and scatter icons from Params.
 */
using Autofac;
using Autofac.Features.OwnedInstances;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Engine;
using BRITEVEX.Machines.GameDescriptors.Holders;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Shared.Common;
using BRITEVEX.Machines.GameDescriptors.Holders.OneWay;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine.Lines;

namespace BRITEVEX.Machines.Slots.Games.Game28
{
    class FlamingoActionPlanBuilderComponent : ActionPlanBuilderComponent
    {
        protected override void OnInitialize()
        {
            // Passes an empty animation name and a new BaseWildEnumerator built with 1.
            GameEnvironment.ActionPlanBuilder = new FlamingoActionPlanBuilder(GameEnvironment.ReelEngine, GameEnvironment.LineModel, GameEnvironment.LineRenderObject, "", GameEnvironment.AnticipatorActivator, GameEnvironment.WildActivator, GameEnvironment.FeatureActivator,
                Params.WildIcons, Params.ScatterIcons, new BaseWildEnumerator(1));
        }
    }
}
