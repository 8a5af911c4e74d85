/*
 * Builds the reel strips used in free spins from the start-game response. Each strip is copied, so
 * the response itself is not changed. Position 2 of each strip is forced to icon 2, and every icon
 * 1 becomes 11.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Machines.Slots.Games.Game256
{
    internal class CloversBellsIconEnumeratorComponent: FreeSpinsTruncatedIconEnumeratorComponent
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();
            _freeSpinReels = StartGameResponse.SpinedReels.Select(x => new List<int>(x)).ToList();
            foreach (var reel in _freeSpinReels)
            {
                for (var i = 0; i < reel.Count; i++)
                {
                    // The assignment comes before the check below, so position 2 always ends as 2;
                    // for example, [1,3,1,5] becomes [11,3,2,5].
                    if (i == 2)
                    {
                        reel[i] = 2;
                    }
                    if (reel[i] == 1)
                    {
                        reel[i] = 11;
                    }
                }
            }
        }
    }
}
