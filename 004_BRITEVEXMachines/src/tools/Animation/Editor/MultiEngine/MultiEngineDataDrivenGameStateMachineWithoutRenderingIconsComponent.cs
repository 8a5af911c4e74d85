/*
 * Multi-engine data-driven state machine whose view-reel preparation, for both the start slot and
 * the next reel, only hands the grid and win lines to ResponseHolderTakeViewReelActive. Neither
 * override calls its base, so the parent's ReplaceDrawIconByReelEngine step and the grandparent's
 * own preparation are both skipped.
 */
using System;
using System.Collections.Generic;
using ReelsEngine.BaseGame.ReelNetAPI;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Common.Features;
using BRITEVEX.Machines.Slots.Games.Common.FeatureManager.Components;
using Line = ReelsEngine.BaseGame.ReelNetAPI.Line;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine
{
    /// <summary>
    /// State machine, which does rendering icons only at the end of anticipation stage.
    /// It allows to prepare animation to show only those images, which was applied/which will be in the next state on the reel
    /// </summary>
    [Obsolete("use MultiEngineDataDrivenGameStateMachineComponent")]
    internal class MultiEngineDataDrivenGameStateMachineWithoutRenderingIconsComponent : MultiEngineDataDrivenGameStateMachineComponent
    {
        /// <summary>
        /// Passes every dependency to the parent unchanged; this class adds no state of its own.
        /// </summary>
        public MultiEngineDataDrivenGameStateMachineWithoutRenderingIconsComponent(
            ServiceComponentsHolder serviceComponentsHolder,
            MultiEngineServiceComponentsHolder multiEngineServiceComponentsHolder,
            IAnalyzeResponse featureBuilderComponent,
            ICommandFactory commandFactory,
            FeatureManagerComponent featureManagerComponent) : base(serviceComponentsHolder, multiEngineServiceComponentsHolder,
                featureBuilderComponent, commandFactory, featureManagerComponent)
        {

        }

        /// <summary>
        /// Has the same body as PrepareViewReelForNextReel, so the first grid and later grids are
        /// stored the same way, without the parent's icon replacement.
        /// </summary>
        protected override void PrepareViewReelsForStartSlot(int engineIndex, List<System.Collections.Generic.List<int>> viewReels,
            List<Line> winLines, SpinResponseEx spinResponseEx)
        {
            ResponseHolderTakeViewReelActive(engineIndex, viewReels, winLines);
        }

        protected override void PrepareViewReelForNextReel(int engineIndex, System.Collections.Generic.List<System.Collections.Generic.List<int>> viewReels, System.Collections.Generic.List<Line> winLines,
            SpinResponseEx spinResponseEx)
        {
            ResponseHolderTakeViewReelActive(engineIndex, viewReels, winLines);
        }
    }
}
