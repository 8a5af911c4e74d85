/*
 * Ace prize type strings matched against AceRewardModel.Type; Respin drives IsRespinReward.
 */
namespace BRITEVEX.SlotoCards.API.Model
{
    public class AcePrizeType
    {
        public const string Goods = "goods";
        
        public const string Respin = "respin";
    }
}
