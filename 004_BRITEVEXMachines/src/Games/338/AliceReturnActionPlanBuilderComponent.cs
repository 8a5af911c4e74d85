/*
 * On initialization, installs this game's action plan builder in the environment, wired to the
 * shared engine, line objects, activators, parameters and state machine, with an empty animation
 * name.
 */
using BRITEVEX.Machines.Slots.Components;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Game338
{
    class AliceReturnActionPlanBuilderComponent : ActionPlanBuilderComponent
    {
        protected override void OnInitialize()
        {
            GameEnvironment.ActionPlanBuilder = new AliceReturnActionPlanBuilder(GameEnvironment.ReelEngine,
                GameEnvironment.LineModel, GameEnvironment.LineRenderObject, string.Empty, GameEnvironment.AnticipatorActivator,
                GameEnvironment.WildActivator, GameEnvironment.FeatureActivator, Params.WildIcons, Params.ScatterIcons,
                new BaseWildEnumerator(Params.WildSize), StateMachine);
        }
    }
}
