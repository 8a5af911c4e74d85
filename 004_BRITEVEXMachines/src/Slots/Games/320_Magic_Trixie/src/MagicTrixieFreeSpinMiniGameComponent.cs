/*
 * Registers four extra icon ids in the inherited free-spin icon table at construction, each with
 * value 1.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Shared;

namespace BRITEVEX.Machines.Slots.Games.Game320
{
    internal class MagicTrixieFreeSpinMiniGameComponent : FreeSpinMinigameComponent
    {
        public MagicTrixieFreeSpinMiniGameComponent()
        {
            _freeSpinIconsWithWinValues.Add(14, 1);
            _freeSpinIconsWithWinValues.Add(15, 1);
            _freeSpinIconsWithWinValues.Add(30, 1);
            _freeSpinIconsWithWinValues.Add(31, 1);
        }
    }
}
