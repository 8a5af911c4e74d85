/*
 * Creates a LongIconEnumerator from the slot's columns, rows and long icon settings. It passes the
 * initial reels through ReplaceWithValidIds, so the first reels shown use the same shifted ids as
 * spin responses.
 */
#region using

using System.Collections.Generic;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;

#endregion

namespace BRITEVEX.Machines.Slots.Games.Game296
{
    internal class SoaringSpinsIconEnumeratorComponent : FreeSpinsTruncatedIconEnumeratorComponent
    {
        protected override IIconEnumerator CreateIconEnumerator()
        {
            return new LongIconEnumerator(Params.SlotColumns, Params.SlotRows, Params.LongIcons);
        }

        protected override List<List<int>> GetInitialReels()
        {
            var reels = base.GetInitialReels();
            return SoaringSpinsUtils.ReplaceWithValidIds(reels);
        }
    }
}
