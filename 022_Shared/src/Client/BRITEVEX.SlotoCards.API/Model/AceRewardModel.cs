/*
 * Pairs a reward type string, compared against AcePrizeType values, with its details; both fields
 * stay mutable.
 */
namespace BRITEVEX.SlotoCards.API.Model
{
    public class AceRewardModel
    {
        public string Type;

        public AceRewardInfoModel Info;

        public AceRewardModel(string type, AceRewardInfoModel info)
        {
            Type = type;
            Info = info;
        }
    }
}
