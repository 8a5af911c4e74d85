/*
 * Supplies Moon Huntress's symbol enumerator and clears its bonus tags when a spin begins. Random
 * filler values are drawn from 4 to 12 inclusive, because Random.Next's upper bound is exclusive.
 * Reels are always prepared without a shift, whatever the caller passes.
 */
using System;
using System.Collections.Generic;

using ReelsEngine;

using BRITEVEX.Machines.Slots.Components;


namespace BRITEVEX.Machines.Slots.Games.Game340
{
    internal class MoonHuntressIconEnumeratorComponent : GameConfigIconEnumeratorComponent
    {
        protected override IIconEnumerator CreateIconEnumerator()
        {
            var r = new Random();

            return new MoonHuntressSymbolEnumerator(
                Params.SlotColumns,
                Params.SlotRows,
                Params.Symbols,
                _ => r.Next(4, 13));
        }

        protected override List<List<int>> PrepareReels(int[][] reels, bool applyShift = true)
        {
            return base.PrepareReels(reels, false);
        }

        protected override void OnStart()
        {
            base.OnStart();
            // The handler added here is removed in OnStop, so it is attached only while the
            // component is running.
            GameEnvironment.ReelEngine.ReelAccelerated += this.ResetBonusTags;
        }

        protected override void OnStop()
        {
            base.OnStop();
            GameEnvironment.ReelEngine.ReelAccelerated -= this.ResetBonusTags;
        }

        private void ResetBonusTags(int i)
        {
            // Only the event for reel 0 resets the tags. The cast assumes the environment's
            // enumerator is the MoonHuntressSymbolEnumerator built above.
            if (i == 0)
            {
                ((MoonHuntressSymbolEnumerator)this.GameEnvironment.IconEnumerator).ResetBonusTags();
            }
        }
    }
}
