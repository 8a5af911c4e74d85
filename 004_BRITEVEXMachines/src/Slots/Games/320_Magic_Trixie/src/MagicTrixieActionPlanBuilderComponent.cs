/*
 * Installs the game's action plan builder at initialization by assigning a
 * MagicTrixieActionPlanBuilder, wired from the shared game environment and component params, into
 * GameEnvironment.ActionPlanBuilder, so reel stops and line animations go through its overrides.
 */
using Evtero;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game320
{
    internal class MagicTrixieActionPlanBuilderComponent : ActionPlanBuilderComponent
    {
        protected override void OnInitialize()
        {
            GameEnvironment.ActionPlanBuilder = new MagicTrixieActionPlanBuilder(GameEnvironment.ReelEngine,
                GameEnvironment.LineModel,
                GameEnvironment.LineRenderObject,
                (FastString)string.Empty,
                GameEnvironment.AnticipatorActivator,
                GameEnvironment.WildActivator,
                GameEnvironment.FeatureActivator,
                Params.WildIcons,
                Params.ScatterIcons,
                new BaseWildEnumerator(1),
                GameEnvironment.SlotState);
        }
    }
}
