/*
 * Share payload for a lottery premium bonus whose super-ball flag picks both the reported event
 * and the action word.
 */
using BRITEVEX.Gifts.API.Sharing;

namespace BRITEVEX.Shared.Gifts.Model.Sharings
{
    public class LottoBonusPremiumSharing : SharingBase
    {
        private readonly bool _isSuperBall;

        public readonly double Coins;
        public readonly string Action;

        public LottoBonusPremiumSharing(double coins, bool isSuperBall)
        {
            _isSuperBall = isSuperBall;
            Coins = coins;
            // For example, isSuperBall true gives Action "win" and SuperLotteryPremiumSharing,
            // while false gives "earn" and LotteryPremiumSharing.
            Action = _isSuperBall ? "win" : "earn"; 
        }

        public override SharingEvent Event => _isSuperBall
            ? SharingEvent.SuperLotteryPremiumSharing
            : SharingEvent.LotteryPremiumSharing;
    }
}
