/*
 * Extends the multi-engine icon enumerator so that engine 0 uses CashSlotBigIconsSymbolEnumerator.
 * CreateIconEnumerator stores that instance in _enumerator. The free-spin start and respin stop
 * handlers then use it to reset the big-icon reel offset, switch remapping on and lay a big wild
 * onto the big-icon reels. CashSlotsBigIconsContext and ReelEngineComponent are public fields that
 * must be set before these handlers run. Those handlers also assume engine 0's enumerator has
 * already been created. When a game starts directly into free spins, engine 0's fake reels come
 * from the free-spin configuration rather than the base selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using ReelsEngine;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.MultiReelTypes;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Events;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.FakeReels.BigIcons
{
    public class CashSlotBigIconsMultiEngineIconEnumeratorComponent : CashSlotMultiEngineIconEnumeratorComponent
    {
        public CashSlotBigIconsContext CashSlotsBigIconsContext;
        public CashSlotBigIconReelEngineComponent ReelEngineComponent;

        private CashSlotBigIconsSymbolEnumerator _enumerator;

        public CashSlotBigIconsMultiEngineIconEnumeratorComponent(
            Game game,
            MultiEngineReelConfigComponent configComponent,
            MultiEngineResponseHolderComponent responseHolder,
            BetManager betManager,
            MultiEngineIconModelComponent iconModelComponent,
            MultiEngineIconRenderObjectComponent iconRenderObjectComponent)
            : base(game, configComponent, responseHolder, betManager, iconModelComponent, iconRenderObjectComponent)
        {
            // ApplyReelsShift is passed to ReelsProbe.PrepareSpinedReels when fake reels are built
            // below.
            ApplyReelsShift = false;
        }

        protected override List<List<int>> GetCurrentFakeReelsForReelEngine(int engineIndex)
        {
            List<List<int>> fakeReels;

            // Applies only to engine 0 on a start-game response whose next spin is a free spin. A
            // FreeSpinModeId of -1 selects the default free-spin reels, and any other value
            // selects the reels for that mode.
            if (engineIndex == 0 && StartGameResponse.Spin.IsStartGame && StartGameResponse.Spin.NextSpinWillBeFreeSpin)
            {
                int[][] spinedReels = StartGameResponse.FreeSpinModeId == -1
                    ? ConfigComponent.GameConfigs[0].FreeSpinConfig.SpinedReels
                    : ConfigComponent.GameConfigs[0].FreeSpinConfig.ReelsByFreeSpinModeId[StartGameResponse.FreeSpinModeId];

                fakeReels = ReelsProbe.PrepareSpinedReels(ConfigComponent.SlotsParams[engineIndex], ReelsProbe.ToLineReel(ReelsProbe.GetSpinedReels(spinedReels)), Game.Random, ApplyReelsShift);
            }
            else
            {
                return base.GetCurrentFakeReelsForReelEngine(engineIndex);
            }

            // A copy of the reels is saved before icon ids on the strips are updated.
            SavedFakeReels[engineIndex] = CopyReels(fakeReels);

            UpdateFakeIconIdOnReelStrips(engineIndex, fakeReels);

            return fakeReels;
        }

        protected override IIconEnumerator CreateIconEnumerator(int engineIndex, IReelsConfig reelsConfig)
        {
            if (engineIndex == 0)
            {
                // The assignment keeps the instance in _enumerator and also returns it. The
                // context is handed over so that tape filtering and redraw counts can read it.
                return _enumerator = new CashSlotBigIconsSymbolEnumerator(
                    reelsConfig.ReelCount,
                    reelsConfig.LineCount,
                    ConfigComponent.SlotsParams[engineIndex].Symbols,
                    GetIconsRandomFunc(engineIndex))
                {
                    CashSlotsBigIconsContext = CashSlotsBigIconsContext
                };
            }

            return base.CreateIconEnumerator(engineIndex, reelsConfig);
        }

        protected override void OnStartGeneralFreeSpins(SpinResponseEx spinResponse)
        {
            // On a start game going straight into free spins, several steps run in a set order. A
            // clean-single-icon event is dispatched, the base handler runs, and remapping is
            // enabled. The entities of the big icon's first reel are then redrawn at once. OnStart
            // must be false before RemapSymbols, or MapWinSymbols ignores the call.
            if (CurrentResponse.Spin.IsStartGame && CurrentResponse.Spin.NextSpinWillBeFreeSpin)
            {
                GameEnvironment.SlotEventDispatcher.Dispatch(new SlotStateBaseEvent(CashSlotsBigIconsContext.CleanSingleIconEventId, spinResponse, spinResponse, null));

                base.OnStartGeneralFreeSpins(spinResponse);

                _enumerator.OnStart = false;

                RemapSymbols();

                _enumerator.SetDrawableIdToEntities(
                    CashSlotsBigIconsContext.BigIconPositionInViewReel.ReelIndex,
                    ReelEngineComponent.ReelEngines[0].EntityCache,
                    ReelEngineComponent.ReelEngines[0].EntitiesEngine);

                return;
            }

            base.OnStartGeneralFreeSpins(spinResponse);

            // On ordinary free-spin starts, the big-icon reel's offset is reset to zero before
            // remapping, so the new correction starts from zero rather than adding to the old
            // offset.
            _enumerator.AccumulationShift[CashSlotsBigIconsContext.BigIconPositionInViewReel.ReelIndex] = 0;
            _enumerator.OnStart = false;

            RemapSymbols();
        }

        protected override void OnStopGeneralRespin(SpinResponseEx spinResponse)
        {
            // A respin that leads into free spins switches to free fake reels and remaps from a
            // zeroed offset. Otherwise, the fake reels return to regular.
            if (spinResponse.Spin.NextSpinWillBeFreeSpin)
            {
                ChangeFakeReelsToFree(spinResponse);
                _enumerator.AccumulationShift[CashSlotsBigIconsContext.BigIconPositionInViewReel.ReelIndex] = 0;
                _enumerator.OnStart = false;
                RemapSymbols();
            }
            else
            {
                ChangeFakeReelsToRegular();
            }
        }

        protected override bool CheckIconIdToUpdate(int iconId)
        {
            // && binds before ||. The fake big-icon id qualifies only during free spins, and every
            // other case defers to the base.
            return GameEnvironment.SlotState.IsFreespins && iconId == CashSlotsBigIconsContext.FakeBigIconId ||
                         base.CheckIconIdToUpdate(iconId);
        }

        protected override int[] GetIconIndexesToReplace(int engineIndex, int iconId)
        {
            if (iconId == CashSlotsBigIconsContext.FakeBigIconId)
            {
                return CashSlotsBigIconsContext.BigChipIconsIndexes;
            }

            return base.GetIconIndexesToReplace(engineIndex, iconId);
        }

        private void RemapSymbols()
        {
            var reelIndex = CashSlotsBigIconsContext.BigIconPositionInViewReel.ReelIndex;
            // Example: the big icon at reel 1 with width 3 covers reels 1 to 3. Reel 1 gets the
            // tape [BigWildId, -1, ...] of length Height, and reels 2 and 3 get all -1. Only reel
            // 1 is then remapped.
            var toReel = reelIndex + CashSlotsBigIconsContext.BigIconSize.Width;

            for (int i = reelIndex; i < toReel; i++)
            {
                var wildId = i == CashSlotsBigIconsContext.BigIconPositionInViewReel.ReelIndex ? CashSlotsBigIconsContext.BigWildId : -1;
                int[] tape = Enumerable.Repeat(-1, CashSlotsBigIconsContext.BigIconSize.Height).ToArray();
                tape[0] = wildId;

                _enumerator.SetWinTapes(i, tape);
            }

            _enumerator.MapSymbols(reelIndex);
        }
    }
}
