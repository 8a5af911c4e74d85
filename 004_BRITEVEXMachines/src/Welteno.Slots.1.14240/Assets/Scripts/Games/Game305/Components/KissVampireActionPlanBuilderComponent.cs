/*
 * Installs the action plan builder for this game. On initialise it wraps the big_video scene
 * object in a KissVampireBigVideoActivator. It then assigns a KissVampireActionPlanBuilder, built
 * from the environment's reel engine, line, activator and icon models, the slot params and the
 * root scene, to GameEnvironment.ActionPlanBuilder.
 */
using Evtero;
using ReelsEngine;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Slots.Components;


namespace BRITEVEX.Machines.Slots.Games.Game305
{
    class KissVampireActionPlanBuilderComponent : ActionPlanBuilderComponent
    {
        protected override void OnInitialize()
        {
            var big = GameEnvironment.RootScene.FindById<Evtero.Scene.SceneObject>((FastString)"big_video");

            var bigVideoActivator = new KissVampireBigVideoActivator(big, GameEnvironment.ReelEngine);

            GameEnvironment.ActionPlanBuilder = new KissVampireActionPlanBuilder(GameEnvironment.ReelEngine, GameEnvironment.LineModel, GameEnvironment.LineRenderObject, (FastString)"",  GameEnvironment.AnticipatorActivator, GameEnvironment.WildActivator, GameEnvironment.FeatureActivator, Params.WildIcons, Params.ScatterIcons, new BaseWildEnumerator(1), bigVideoActivator, Params, GameEnvironment.IconModel, GameEnvironment.RootScene);

        }
    }
}
