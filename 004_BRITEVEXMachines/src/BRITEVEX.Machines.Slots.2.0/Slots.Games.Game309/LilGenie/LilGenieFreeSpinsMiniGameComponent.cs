/*
 * Configures the free-spin minigame for this game: icon 12 awards 3 spins, icon 13 awards 2 and
 * icon 14 awards 1, and matched icons play the "repeated" animation.
 */
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game309
{
    class LilGenieFreeSpinsMiniGameComponent : FreeSpinMinigameComponent
    {
        public LilGenieFreeSpinsMiniGameComponent()
        {
            _freeSpinIconsWithWinValues.Add(12, 3);
            _freeSpinIconsWithWinValues.Add(13, 2);
            _freeSpinIconsWithWinValues.Add(14, 1);

            _moveDuration = 1350;
            _flyAnimationDuration = _moveDuration;
        }

        protected override string IconAnimationName
        {
            get { return "repeated"; }
        }
    }
}
