/*
 * Holds the clash battle configuration shared by the detector, the data builder and the helper
 * calls. It carries the clash free spin mode id, the monster and hero icon ids, the progressive
 * ids and maxProgressSize, the limit HeroIsWinner compares summed reset values against. The
 * readonly fields keep the caller's arrays, so later changes to those arrays show through.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features.Clash.ClashBattle
{
    public class ClashFeatureContext
    {
        public readonly int clashFeatureFreeSpinId;
        public readonly int[] monstersIcons;
        public readonly int[] progressiveIds;
        public readonly int[] resetProgressiveIdsForMultiplier;
        public readonly int[] heroIcon;
        public readonly int maxProgressSize;
        
        public ClashFeatureContext(int clashFeatureFreeSpinId, 
            int[] monstersIcons, 
            int[] progressiveIds, 
            int[] resetProgressiveIdsForMultiplier, 
            int[] heroIcon,
            int maxProgressSize)
        {
            this.clashFeatureFreeSpinId = clashFeatureFreeSpinId;
            this.monstersIcons = monstersIcons;
            this.progressiveIds = progressiveIds;
            this.resetProgressiveIdsForMultiplier = resetProgressiveIdsForMultiplier;
            this.heroIcon = heroIcon;
            this.maxProgressSize = maxProgressSize;
        }
    }
}
