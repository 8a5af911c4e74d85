/*
 * Social bonus reward payload: guid, coin amount and multiplier.
 */
namespace BRITEVEX.Bonuses.API.Models.SocialBonus
{
    public class RewardedSocialBonusInfo : BonusInfoBase
    {
        public string socialBonusGuid;
        public double socialCoinsAmount;
        public double socialBonusMultiplier;
    }
}
