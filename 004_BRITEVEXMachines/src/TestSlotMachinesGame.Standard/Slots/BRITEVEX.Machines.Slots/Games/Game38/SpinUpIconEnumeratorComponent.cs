/*
 * Derives free-spin reel strips from the regular strips after the base initialization. Every icon
 * id 0 or 1 becomes 12, and other ids keep their values.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game38 {

    internal class SpinUpIconEnumeratorComponent : FreeSpinsTruncatedIconEnumeratorComponent {

        protected override void OnInitialize() {
            base.OnInitialize();

            _freeSpinReels = new List<List<int>>();

            foreach (var reel in _regularSpinReels) {
                // For example, the strip [0, 5, 1] becomes [12, 5, 12].
                var newReel = reel.Select(icon => icon == 0 || icon == 1 ? 12 : icon).ToList();
                _freeSpinReels.Add(newReel);
            }
        }

    }

}
