/*
 * Progress message that extends the shared club data with rewards, a points delta, a threshold and
 * extra data; RewardData yields the first reward, or null when there is none.
 */
using Evtero.Ext;

namespace BRITEVEX.Shared.SlotoClub.Model.Dto
{
    public class SlotoClubProgressMessage : SlotoClubDataBase
    {
        public Reward[] rewards;
        public double clubPointsDelta;
        public double threshold;
        public AdditionalData additionalData;

        public Reward RewardData => rewards.IsNullOrEmpty() ? null: rewards[0];
    }

    public class Reward
    {
        public double clubPoints;
        public string rewardType;
    }

    public class AdditionalData
    {
        public int userLevel;
        public int spinsNumber;
    }
}
