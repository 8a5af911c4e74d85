using Evtero;
using ReelsEngine;
using ReelsEngine.Activation;
using BRITEVEX.Machines.Configuration;
// using BRITEVEX.Machines.Slots.Actions.Mutators; (another version's namespace, nothing taken from it; not declared: BRITEVEX.Machines.Slots.Actions would capture `Actions` in the machines' code)
using BRITEVEX.Machines.Slots.Common.ActionPlanBuilder;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Utils.Wild;
// using Game = BRITEVEX.Machines.Slots.Actions.Game; (another version's type, unused here; not declared: BRITEVEX.Machines.Slots.Actions would capture `Actions` in the machines' code)

namespace BRITEVEX.Machines.Slots.Games.Game331
{
    internal class BabylonActionPlanBuilderComponent : ActionPlanBuilderComponent
    {
        protected override void OnInitialize()
        {
            GameEnvironment.ActionPlanBuilder = new BabylonActionPlanBuilder(GameEnvironment.ReelEngine,
                GameEnvironment.LineModel, GameEnvironment.LineRenderObject, (FastString) string.Empty,
                GameEnvironment.AnticipatorActivator, GameEnvironment.WildActivator, GameEnvironment.FeatureActivator, Params.WildIcons,
                Params.ScatterIcons,
                new BaseWildEnumerator(Params.WildSize), GameEnvironment.Sounds, GameEnvironment.SlotState);
        }
    }
}
