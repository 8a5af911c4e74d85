/*
 * Rewrites reel cells around a big scatter icon and redraws them through reel-engine commands as
 * game events arrive. When the configured clean event comes before the first free spin, or on a
 * start-game spin that leads into free spins, the engine's big-icon reels are blanked except the
 * vertex cell, the grid is redrawn and the upper fake reel is refilled with big icons. Closing the
 * free-spin end popup refills that fake reel with 1x1 icons. Coin-grab popups refill it with big
 * icons while a free spin follows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Controllers.Infra.Events;
using Linq.Extras;
using Evtero;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Icon.EntityReplacement;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.IconHandling
{
    public class CashSlotBigIconCleaningComponent : SlotComponentBase
    {
        /// <summary>
        /// Read by the event handler and the helpers, so it must be assigned before the first event
        /// arrives.
        /// </summary>
        public CashSlotBigIconsContext Context;
        protected readonly Game Game;
        protected readonly MultiEngineReelEngineComponent ReelEngineComponent;

        public CashSlotBigIconCleaningComponent(Game game,
            MultiEngineReelEngineComponent reelEngineComponent)
        {
            Game = game;
            ReelEngineComponent = reelEngineComponent;
        }

        public void CleanTopIconFakeReelForBigReel(int engineIndex, Size iconSize, int[] icons)
        {
            new ReplaceIconsEntitiesOnUpperReelsCommand(
                ReelEngineComponent.ReelEngines[engineIndex],
                Game.Random,
                iconSize,
                Context.ReelsIdForBigIcon,
                icons).Execute();
        }

        public bool IsVertex(IIconLocation iconLocation)
        {
            return iconLocation.ReelIndex == Context.BigIconPositionInViewReel.ReelIndex &&
                   iconLocation.LineIndex == Context.BigIconPositionInViewReel.LineIndex;
        }

        /// <summary>
        /// The three checks are independent and none returns early, so one event can trigger
        /// several of them and always reaches base.HandleEvent.
        /// </summary>
        protected override bool HandleEvent(IEvent e)
        {
            if (SimpleEventWithId.IsSimpleEvent(e, Context.CleanSingleIconEventId))
            {
                // && binds tighter than ||, so this means: the first free spin is next, or this is
                // a start-game spin whose next spin is a free spin.
                if (IsNextSpinWillBeFirstFreeSpin(CurrentResponse) ||
                    CurrentResponse.Spin.IsStartGame && CurrentResponse.Spin.NextSpinWillBeFreeSpin)
                {
                    int engineIndex = GetEngineIndex();
                    var viewReels = GetEngineViewReels(engineIndex);
                    // Cells are rewritten before RedrawIcons so that the redraw shows them, and
                    // only then is the upper fake reel refilled.
                    CleanSingleIconInViewReelsForBigReel(engineIndex, viewReels, CurrentResponse.Icons);
                    RedrawIcons(engineIndex, viewReels);
                    CleanTopIconFakeReelForBigReel(engineIndex, Context.BigIconSize,
                        Context.BigIconsForAllModes);
                }
            }

            if (SimpleEventWithId.IsSimpleEvent(e, "CloseFreeSpinEndPopupEvent"))
            {
                int engineIndex = GetEngineIndex();
                CleanTopIconFakeReelForBigReel(engineIndex, new Size(1, 1), Context.HiLowIconIds);
            }

            if (CurrentResponse.Spin.NextSpinWillBeFreeSpin)
            {
                if (SimpleEventWithId.IsSimpleEvent(e, "ShowWinCoinGrabPopupEvent") ||
                    SimpleEventWithId.IsSimpleEvent(e, "ShowLoseCoinGrabPopupEvent"))
                {
                    int engineIndex = GetEngineIndex();
                    CleanTopIconFakeReelForBigReel(engineIndex, Context.BigIconSize, Context.BigIconsForAllModes);
                }
            }

            return base.HandleEvent(e);
        }

        protected virtual bool IsNextSpinWillBeFirstFreeSpin(SpinResponseEx currentResponse)
        {
            return currentResponse.Spin.NextSpinWillBeFirstFreeSpin;
        }

        /// <summary>
        /// Returns the response's own list, so the cell writes change CurrentResponse.ViewReels
        /// itself.
        /// </summary>
        protected virtual List<List<int>> GetEngineViewReels(int engineIndex)
        {
            return CurrentResponse.ViewReels;
        }

        protected virtual int GetEngineIndex()
        {
            return 0;
        }

        /// <summary>
        /// Keeps icons of this engine's game field that sit on a big-icon reel; with
        /// ReelsIdForBigIcon [1, 2], an icon on reel 3 is dropped.
        /// </summary>
        protected virtual ReelLinePositionIconInfo[] GetIconsToReplaceForBigIcon(int engineIndex,
            IReadOnlyList<ReelLinePositionIconInfo> icons)
        {
            return icons.Where(icon => icon.GameFieldIndex == engineIndex).Where(icon =>
                Context.ReelsIdForBigIcon.IndexOf(icon.ReelIndex) != -1).ToArray();
        }

        private void CleanSingleIconInViewReelsForBigReel(int engineIndex, List<List<int>> viewReels,
            IReadOnlyList<ReelLinePositionIconInfo> icons)
        {
            foreach (var icon in GetIconsToReplaceForBigIcon(engineIndex, icons))
            {
                viewReels[icon.ReelIndex][icon.LineIndex] = GetIconIdByLocation(icon);
            }
        }

        private void RedrawIcons(int engineIndex, List<List<int>> viewReels)
        {
            new ReplaceIconsEntitiesOnViewReelsCommand(ReelEngineComponent.ReelEngines[engineIndex], viewReels)
                .Execute();
        }

        private int GetIconIdByLocation(IIconLocation iconLocation)
        {
            if (IsVertex(iconLocation))
            {
                return Context.BigScaterId;
            }

            return -1;
        }
    }
}
