/*
 * Runs the cash slot's multi-engine game flow on an ExtendedRespinGameStateMachine and rewrites
 * the reel grids it draws. Each preparation works on a copy of the incoming grid. Engines listed
 * in IndependentReelsModeIds get the respin source-to-target icon replacement, and all others get
 * the regular-spin one. For next-reel drawing on engines listed in DefaultReelsModeIds, fast-cash
 * regular icons are also replaced at random with hi/low icons, and win lines are then killed on
 * the copy. CashSlotsContext must be assigned before any grid is prepared. The class also moves to
 * the next game field on the ChangeEngineRespinFeature event and decides when a respin counts as a
 * multisession.
 */
using System;
using System.Collections.Generic;
using Core.Controllers.Infra.Events;
using Evtero;
using Evtero.Scene.V3;
using Evtero.Ext;
using ReelsEngine;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.BaseGame.StateMachine;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.MultiEngine;
using BRITEVEX.Machines.Slots.Components.MultiEngine.Detectors.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.Commands;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Icon.IconReplacement;
using BRITEVEX.Machines.Slots.Games.Common.Features;
using BRITEVEX.Machines.Slots.Games.Common.GameStateMachine.FeatureManager;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.FeatureManager.Components;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.GameStateMachine.Respin;
using BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet.Contracts;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.GameStateMachine
{
    internal class CashSlotMultiEngineDataDrivenGameStateMachineComponent : MultiEngineGameStateMachineWithFeatureManagerComponent
    {
        public CashSlotContext CashSlotsContext;

        public CashSlotMultiEngineDataDrivenGameStateMachineComponent
            (ServiceComponentsHolder serviceComponentsHolder,
             MultiEngineServiceComponentsHolder multiEngineServiceComponentsHolder,
             IAnalyzeResponse featureBuilderComponent,
             IManageableFeatureProvider manageableFeatureProvider,
             ICompositeTotalBetValidator compositeTotalBetValidator,
             ICompositeTotalBetShowLowBalancePopup compositeTotalBetShowLowBalancePopup,
             ICommandFactory commandFactory,
             FeatureManagerComponent featureManagerComponent)
            : base(serviceComponentsHolder,
                   multiEngineServiceComponentsHolder,
                   featureBuilderComponent,
                   compositeTotalBetValidator,
                   compositeTotalBetShowLowBalancePopup,
                   manageableFeatureProvider,
                   commandFactory,
                   featureManagerComponent)
        {
        }

        protected override bool HandleEvent(IEvent e)
        {
            if (SimpleEventWithId.IsSimpleEvent(e, "ChangeEngineRespinFeature"))
            {
                // After the game field changes, the event still falls through to the base handler.
                ProccessMultiEngine(GameEnvironment.GameStateMachine.MakeRequest.CurrentResponse,
                                    GameFieldMode.NextGameField);
            }

            return base.HandleEvent(e);
        }

        protected override GameStateMachine<SpinResponseEx> CreateGameStateMachine()
        {
            return new ExtendedRespinGameStateMachine<SpinResponseEx>
                    (_game,
                     ((AbstractNode)GameEnvironment.RootScene).GetFramePulse(),
                     this,
                     FeatureAvailabilityByIdProvider);
        }

        protected override void PrepareViewReelForNextReel
            (int engineIndex, List<List<int>> viewReels, List<Line> winLines, SpinResponseEx spinResponseEx)
        {
            // The replacements below and the base call all use the grid returned by
            // PrepareDrawViewReels, not the viewReels argument.
            var copyViewReels = PrepareDrawViewReels(engineIndex, viewReels);
            // ContainsValue tests the engine index against the mapping's values, not its keys.
            if (CashSlotsContext.DefaultReelsModeIds.ContainsValue(engineIndex))
            {
                new ReplaceTwoDimentionalListElementsCommand
                        (copyViewReels, CashSlotsContext.FastCashIconRegularIndexes, CashSlotsContext.HiLowIconIds,
                         Game.Random).
                        Execute();
                // Line killing runs after the hi/low replacement, so it sees the random icons that
                // were just placed.
                KillLinesOnViewReels(copyViewReels, engineIndex);
            }

            base.PrepareViewReelForNextReel(engineIndex, copyViewReels, winLines, spinResponseEx);
        }

        /// <summary>
        /// Subclasses can override this; the default passes the hi/low ids, the game's random
        /// source and 3 to KillWinLinesOnViewReelsCommand.
        /// </summary>
        protected virtual void KillLinesOnViewReels(List<List<int>> copyViewReels, int engineIndex)
        {
            new KillWinLinesOnViewReelsCommand
                    (copyViewReels, CashSlotsContext.HiLowIconIds, Game.Random,
                     3).
                    Execute();
        }

        protected override void PrepareViewReelsForStartSlot
            (int engineIndex, List<List<int>> viewReels, List<Line> winLines, SpinResponseEx spinResponseEx)
        {
            var copyViewReels = PrepareDrawViewReels(engineIndex, viewReels);

            base.PrepareViewReelsForStartSlot(engineIndex, copyViewReels, winLines, spinResponseEx);
        }

        /// <summary>
        /// Shared by both preparation paths, so the respin or regular icon replacement always runs
        /// on the copy before any other step.
        /// </summary>
        private List<List<int>> PrepareDrawViewReels(int engineIndex, List<List<int>> viewReels)
        {
            var copyViewReels = ReelsProbe.CopyReels(viewReels);
            PrepareViewReelByEngineIndex(engineIndex, copyViewReels);
            return copyViewReels;
        }

        /// <summary>
        /// An engine index found in IndependentReelsModeIds gets the respin pair; any other index,
        /// including one that appears in neither mapping, gets the regular-spin pair.
        /// </summary>
        protected virtual void PrepareViewReelByEngineIndex(int engineIndex, List<List<int>> viewReels)
        {
            if (CashSlotsContext.IndependentReelsModeIds.ContainsValue(engineIndex))
            {
                new ReplaceIconFromSourceToTargetCommand
                        (viewReels, CashSlotsContext.ReSpinTargetIconReplace, CashSlotsContext.ReSpinSourceIconReplace).
                        Execute();
            }
            else
            {
                new ReplaceIconFromSourceToTargetCommand
                        (viewReels, CashSlotsContext.RegularSpinTargetIconReplace,
                         CashSlotsContext.RegularSpinSourceIconReplace).
                        Execute();
            }
        }

        /// <summary>
        /// Returns true when any of three cases holds, and always returns false for the start-game
        /// response. Example: previous RespinPassed 1 and current 3, with respins not finished,
        /// give a difference of 2, so backed is true. Previous NextSpinWillBeRespin true and
        /// current false, with respins not finished, give noRetrigerRespin. Previous
        /// NextSpinWillBeRespin false and RespinPassed going from 0 to 1 give
        /// firstRespinAfterBonus, which ignores IsRespinFinished.
        /// </summary>
        protected override bool IsMultisessionByRespin(SpinResponseEx current, SpinResponseEx previous)
        {
            if (current.Spin.IsStartGame)
                return false;

            var previousGameNextSpinWasRespin = previous.Respin.NextSpinWillBeRespin;
            var currentGameNextSpinWasRespin = current.Respin.NextSpinWillBeRespin;
            var currentRespin = current.Respin.RespinPassed;
            var previousRespin = previous.Respin.RespinPassed;
            // Math.Abs makes the check hold whichever way the passed count moved between the two
            // responses.
            var backed = Math.Abs(previousRespin - currentRespin) > 1 && !current.Respin.IsRespinFinished;
            var noRetrigerRespin = previousGameNextSpinWasRespin && !currentGameNextSpinWasRespin && !current.Respin.IsRespinFinished;
            var firstRespinAfterBonus = !previousGameNextSpinWasRespin && Math.Abs(previousRespin - currentRespin) == 1;

            return backed || noRetrigerRespin || firstRespinAfterBonus;
        }
    }
}
