using ReelsEngine;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Animations;
// using BRITEVEX.Machines.Slots.Controllers.GameComponents; (another version's namespace, nothing taken from it; not declared: BRITEVEX.Machines.Slots.Controllers would capture `Controllers` in the machines' code)
using BRITEVEX.Machines.Slots.Model;
using BRITEVEX.Machines.Slots.Network;

namespace BRITEVEX.Machines.Slots.Games.Game334
{
    public class MojoAnticipatorIconBlinkActionPlanBuilderComponent : ActionPlanBuilderComponent
    {
        public  int[] BlinkIconIndexes;

        protected override void OnInitialize()
        {
            GameEnvironment.ActionPlanBuilder = new MojoAnticipatorIconBlinkActionPlanBuilder(GameEnvironment.ReelEngine,
                GameEnvironment.LineModel, GameEnvironment.LineRenderObject,"",
                GameEnvironment.AnticipatorActivator, GameEnvironment.WildActivator,
                GameEnvironment.FeatureActivator, Params.WildIcons, Params.ScatterIcons, new BaseWildEnumerator(1), BlinkIconIndexes);
        }
    }
}
