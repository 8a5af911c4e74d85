/*
 * On initialization, builds the Pagoda Beauties action plan builder from the game environment's
 * engine, line model, renderer and activators plus the game parameters, and installs it as the
 * environment's action plan builder.
 */
namespace BRITEVEX.Machines.Slots.Games.Game326
{
    using ReelsEngine;
    using ReelsEngine.BaseGame;
    using ReelsEngine.ReelsSceneObjects;

    using Slots.Components;

    internal class PagodaBeautiesActionPlanBuilderComponent : ActionPlanBuilderComponent
    {
        protected override void OnInitialize()
        {
            // The wild enumerator is created here from Params.WildSize, and the full symbol list
            // is passed so the builder can choose which wilds get the free-spin animation.
            GameEnvironment.ActionPlanBuilder = new PagodaBeautiesActionPlanBuilder(GameEnvironment.ReelEngine, GameEnvironment.LineModel, GameEnvironment.LineRenderObject, "", GameEnvironment.AnticipatorActivator, 
                                                                                    GameEnvironment.WildActivator, GameEnvironment.FeatureActivator, Params.WildIcons, Params.ScatterIcons, Params.Symbols, new BaseWildEnumerator(Params.WildSize));
        }
    }
}
