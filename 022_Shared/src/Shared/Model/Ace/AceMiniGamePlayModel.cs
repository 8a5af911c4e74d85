/*
 * Outcome of playing an ace mini-game: the winning wedge id, the granted rewards and a popup
 * title. The coin and club point amounts come from the first reward whose SKU matches, or 0 when
 * none does, and IsRespinReward checks whether any reward has the respin type.
 */
using System.Linq;
using Core.Utils;
using SYDENOR.Common.Model;

namespace BRITEVEX.SlotoCards.API.Model
{
    public class AceMiniGamePlayModel
    {
        /// <summary>
        /// Empty has wedge -1, no rewards and an empty title, so its getters give 0, 0 and false.
        /// </summary>
        public static readonly AceMiniGamePlayModel Empty = new AceMiniGamePlayModel(-1, Array<AceRewardModel>.Empty, string.Empty);
        
        public readonly int WinWedgeId;
        public readonly AceRewardModel[] Rewards;
        public string PopupTittle;

        public AceMiniGamePlayModel(int winWedgeId, AceRewardModel[] rewards, string popupTittle)
        {
            WinWedgeId = winWedgeId;
            Rewards = rewards;
            PopupTittle = popupTittle;
        }
        
        public double CoinsReward
        {
            get
            {
                // Only the first coins reward counts: coin rewards of 100 and 50 yield 100, not
                // 150. Each reward needs a non-null Info, since the lambda dereferences it.
                var coins =  Rewards.FirstOrDefault(r => r.Info.SkuId == SkuId.Coins);
                if(coins != null)
                {
                    return coins.Info.SkuValue;
                }
                
                return 0;
            }
        }
        
        public double ClubPointsReward
        {
            get
            {
                // Same first-match rule for club points, with 0 when there are none.
                var coins = Rewards.FirstOrDefault(r => r.Info.SkuId == SkuId.SlotoClubPoints);
                if(coins !=  null)
                {
                    return coins.Info.SkuValue;
                }
                return 0;
            }
        }
        
        public bool IsRespinReward => Rewards.Any(reward => reward.Type == AcePrizeType.Respin);
    }
}
