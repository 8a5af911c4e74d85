/*
 * Installs KingGoldActionPlanBuilder on initialization, adding the root scene, the icon scene,
 * KingGoldHelper.IconsToBecomeWild and a frame pulse to the usual builder arguments. The pulse is
 * the Game passed to the constructor, kept so the builder's activator can run the gold transition
 * outside the stop sequence.
 */
using Evtero;
using ReelsEngine;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game297
{
    public class KingGoldActionPlanBuilderComponent : ActionPlanBuilderComponent
    {
        private readonly IFramePulse _pulse;

        public KingGoldActionPlanBuilderComponent(Game game)
        {
            _pulse = game;
        }

        protected override void OnInitialize()
        {
            GameEnvironment.ActionPlanBuilder = new KingGoldActionPlanBuilder(
                GameEnvironment.ReelEngine, GameEnvironment.LineModel, GameEnvironment.LineRenderObject,
                FastString.Empty, GameEnvironment.AnticipatorActivator, GameEnvironment.WildActivator,
                GameEnvironment.FeatureActivator, Params.WildIcons, Params.ScatterIcons, new BaseWildEnumerator(1),
                GameEnvironment.RootScene, GameEnvironment.Icons, KingGoldHelper.IconsToBecomeWild, _pulse);
        }
    }
}
