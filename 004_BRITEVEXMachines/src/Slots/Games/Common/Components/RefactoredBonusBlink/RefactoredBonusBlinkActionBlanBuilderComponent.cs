/*
 * On initialization, installs a RefactoredBonusBlinkActionBlanBuilder as the environment's action
 * plan builder. The builder is wired to the reel engine, line model and renderer, the anticipator,
 * wild and feature activators, the wild and scatter icons from Params, and a BaseWildEnumerator
 * built with 1. The base initializer is not called.
 */
using Evtero;
using ReelsEngine;
using ReelsEngine.Actions;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Common
{
    public class RefactoredBonusBlinkActionBlanBuilderComponent : ActionPlanBuilderComponent
    {
        protected override void OnInitialize()
        {
            GameEnvironment.ActionPlanBuilder = new RefactoredBonusBlinkActionBlanBuilder(GameEnvironment.ReelEngine,
                GameEnvironment.LineModel, GameEnvironment.LineRenderObject,
                FastString.Empty,
                GameEnvironment.AnticipatorActivator, GameEnvironment.WildActivator, GameEnvironment.FeatureActivator,
                Params.WildIcons, Params.ScatterIcons,
                new BaseWildEnumerator(1));
        }
    }
}
