/*
 * Carries a free-spins reward as two integers that are fixed at construction.
 */
using System.Diagnostics.CodeAnalysis;

namespace BRITEVEX.EventBusExtensions.Events.Minigame
{
    [SuppressMessage("ReSharper", "ConvertToAutoProperty")]
    public class MiniGameFreeSpinsRewardData
    {
        public readonly int FreeSpins;
        public readonly int FreeSpinMode;

        public MiniGameFreeSpinsRewardData(int freeSpins, int freeSpinMode)
        {
            this.FreeSpins = freeSpins;
            this.FreeSpinMode = freeSpinMode;
        }
    }
}
