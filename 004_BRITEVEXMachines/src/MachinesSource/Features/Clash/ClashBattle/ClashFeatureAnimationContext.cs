/*
 * Holds the read-only settings for clash animations: the super hero icon ids, the reel count and
 * switches for clash voice-overs and the final effect. It also holds how many hero landing and
 * hero clash voice-overs there are; both counts default to zero when left out.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features.Clash.ClashBattle
{
    public class ClashFeatureAnimationContext
    {
        public readonly int[] superHeroIcons;
        public readonly int reelAmount;
        public readonly bool playClashVoiceOvers;
        public readonly bool showFinalEffect;
        public readonly int countOfHeroLandingVoiceovers;
        public readonly int countOfHeroClashVoiceovers;

        public ClashFeatureAnimationContext(int[] superHeroIcons, int reelAmount, bool playClashVoiceOvers, bool showFinalEffect,
            int countOfHeroLandingVoiceovers = 0, int countOfHeroClashVoiceovers = 0)
        {
            this.superHeroIcons = superHeroIcons;
            this.reelAmount = reelAmount;
            this.playClashVoiceOvers = playClashVoiceOvers;
            this.showFinalEffect = showFinalEffect;
            this.countOfHeroLandingVoiceovers = countOfHeroLandingVoiceovers;
            this.countOfHeroClashVoiceovers = countOfHeroClashVoiceovers;
        }
    }
}
