/*
 * Plugs `MagicTrixieIconEnumerator` into the free-spins truncated enumerator component. It also
 * rewrites the initial reels so that every value of 13 or above is shown as 6 before the first
 * spin.
 */
namespace BRITEVEX.Machines.Slots.Games.Game320
{
    using System.Collections.Generic;

    using BRITEVEX.Machines.Slots.Components;

    using ReelsEngine;

    using BRITEVEX.Machines.Slots.Components.Infra;

    internal class MagicTrixieIconEnumeratorComponent : FreeSpinsTruncatedIconEnumeratorComponent
    {
        protected override IIconEnumerator CreateIconEnumerator()
        {
            // Slot columns fill the enumerator's reel count and slot rows its line count. The
            // environment is passed so the enumerator can read free-spin state.
            return new MagicTrixieIconEnumerator(Params.SlotColumns, Params.SlotRows, this.GameEnvironment);

        }

        protected override List<List<int>> GetInitialReels()
        {
            // The lists returned by the base are changed in place and then returned as-is.
            var originalResult = base.GetInitialReels();
            foreach(var reel in originalResult)
            for (int i = 0; i < reel.Count; i++)
            {
                if (reel[i] >= 13)
                {
                    reel[i] = 6;
                }
            }

            return originalResult;
        }

    }
}
