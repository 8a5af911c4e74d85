/*
 * Builds the free-spin reel strips from the regular ones, with each icon 0 or 1 replaced by icon
 * 11 and every other icon kept.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game46
{
    internal class WildLuckFreeSpinReelsComponent : FreeSpinsTruncatedIconEnumeratorComponent
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Overwrites any free-spin reels set by the base initialization.
            _freeSpinReels = new List<List<int>>();

            foreach (var regularReel in _regularSpinReels)
            {
                // A strip [0, 3, 1] becomes [11, 3, 11].
                var freeReel = regularReel.Select(icon => icon == 0 || icon == 1 ? 11 : icon).ToList();
                _freeSpinReels.Add(freeReel);
            }
        }
    }
}
