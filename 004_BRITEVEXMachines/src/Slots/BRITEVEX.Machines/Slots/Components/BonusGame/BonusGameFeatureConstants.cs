/*
 * String ids for the bonus game feature, its lock, and three award events for free spins, respins
 * and reward. Each value is its member name spelled out, except the event ids, which end in
 * EventId.
 */
namespace BRITEVEX.Machines.Slots.Components.BonusGame
{
    public static class BonusGameFeatureConstants
    {
        public const string BonusGameFeatureId = "BonusGameFeature";
        public const string BonusGameAwardedWithFreeSpinsEventId = "BonusGameAwardedWithFreeSpinsEventId";
        public const string BonusGameAwardedWithRepinsEventId = "BonusGameAwardedWithRepinsEventId";
        public const string BonusGameAwardedWithRewardEventId = "BonusGameAwardedWithRewardEventId";
        public const string BonusGameLockFeature = "BonusGameLockFeature";
    }
}
