/*
 * Extends the cash-slot multi-engine state machine with a big-icon pass over the reel grid. Any
 * cell holding a big-icon id that is not a vertex is set to -1, and the grid is then applied to
 * that engine's reel entities. The pass runs after every next-reel preparation, and at slot start
 * only when the next spin is a free spin, where it is followed by cleaning the top icon fake reel.
 * CashSlotsBigIconsContext must be assigned before any of these calls, since it supplies the
 * big-icon ids and size.
 */
using System.Collections.Generic;
using Linq.Extras;
using ReelsEngine.BaseGame.ReelNetAPI;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.IconHandling;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Icon.EntityReplacement;
using BRITEVEX.Machines.Slots.Games.Common.Features;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.FeatureManager.Components;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.GameStateMachine
{
    internal class CashSlotBigIconMultiEngineDataDrivenGameStateMachineComponent :
        CashSlotMultiEngineDataDrivenGameStateMachineComponent
    {
        public CashSlotBigIconsContext CashSlotsBigIconsContext;

        protected readonly CashSlotBigIconCleaningComponent BigIconCleaningComponent;

        public CashSlotBigIconMultiEngineDataDrivenGameStateMachineComponent
            (ServiceComponentsHolder serviceComponentsHolder,
             MultiEngineServiceComponentsHolder multiEngineServiceComponentsHolder,
             IAnalyzeResponse featureBuilderComponent,
             IManageableFeatureProvider manageableFeatureProvider,
             ICompositeTotalBetValidator compositeTotalBetValidator,
             ICompositeTotalBetShowLowBalancePopup compositeTotalBetShowLowBalancePopup,
             CashSlotBigIconCleaningComponent bigIconCleaningComponent,
             ICommandFactory commandFactory,
             FeatureManagerComponent featureManagerComponent)
            : base(serviceComponentsHolder,
                   multiEngineServiceComponentsHolder,
                   featureBuilderComponent,
                   manageableFeatureProvider,
                   compositeTotalBetValidator,
                   compositeTotalBetShowLowBalancePopup,
                   commandFactory,
                   featureManagerComponent)
        {
            BigIconCleaningComponent = bigIconCleaningComponent;
        }

        protected override void PrepareViewReelForNextReel
            (int engineIndex, List<List<int>> viewReels, List<Line> winLines, SpinResponseEx spinResponseEx)
        {
            base.PrepareViewReelForNextReel(engineIndex, viewReels, winLines, spinResponseEx);
            // The base call runs first. The grid used for the big-icon pass is built through
            // CopyReels from ResponseHolder.SubViewReels for this engine, not from the viewReels
            // argument.
            ReplaceBigIcons(engineIndex, ReelsProbe.CopyReels(ResponseHolder.SubViewReels[engineIndex]));
        }

        protected override void PrepareViewReelsForStartSlot
            (int engineIndex, List<List<int>> viewReels, List<Line> winLines, SpinResponseEx spinResponseEx)
        {
            base.PrepareViewReelsForStartSlot(engineIndex, viewReels, winLines, spinResponseEx);
            // At slot start the big-icon pass and the fake-reel cleaning happen only when the
            // current response says the next spin is a free spin; otherwise only the base
            // preparation runs.
            if (CurrentResponse.Spin.NextSpinWillBeFreeSpin)
            {
                ReplaceBigIcons(engineIndex, ReelsProbe.CopyReels(viewReels));
                BigIconCleaningComponent.
                    CleanTopIconFakeReelForBigReel(engineIndex, CashSlotsBigIconsContext.BigIconSize,
                                                   CashSlotsBigIconsContext.BigIconsIndexes);
            }
        }

        private void ReplaceBigIcons(int engineIndex, List<List<int>> viewReels)
        {
            for (int reelIdx = 0; reelIdx < viewReels.Count; reelIdx++)
            {
                for (int i = 0; i < viewReels[reelIdx].Count; i++)
                {
                    // A cell is cleared only when IsVertex is false for its engine, reel and row
                    // and its id appears in BigIconsIndexes. Example: a big-icon id that fills
                    // four cells, one of them a vertex, keeps that cell and the other three become
                    // -1; cells with regular ids are untouched.
                    if (!BigIconCleaningComponent.IsVertex(new IconLocation(engineIndex, reelIdx, i)) &&
                        CashSlotsBigIconsContext.BigIconsIndexes.IndexOf(viewReels[reelIdx][i]) != -1)
                    {
                        viewReels[reelIdx][i] = -1;
                    }
                }
            }

            // The command gets the whole grid, -1 cells included, together with the reel engine at
            // the same engine index.
            new ReplaceIconsEntitiesOnViewReelsCommand
                    (ReelEngineComponent.ReelEngines[engineIndex], viewReels).Execute();
        }
    }
}
