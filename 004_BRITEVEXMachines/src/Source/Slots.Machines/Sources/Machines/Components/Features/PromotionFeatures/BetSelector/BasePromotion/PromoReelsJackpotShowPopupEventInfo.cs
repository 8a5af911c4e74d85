/*
 * Carries the promo flag and the bet-selector promo win type alongside the base jackpot index and
 * prize pool. Both are read-only fields set once in the constructor.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Builders.ReelsJackpot;

namespace BRITEVEX.Machines.Slots.Components.Promotions.BetSelector
{
    internal class PromoReelsJackpotShowPopupEventInfo : ReelsJackpotShowPopupEventInfo
    {
        public readonly bool IsPromoEnabled;
        public readonly BetSelectorPromoWinType PromoWinType;

        public PromoReelsJackpotShowPopupEventInfo(int jackpotIndex, double prizePool, bool isPromoEnabled, BetSelectorPromoWinType promoWinType)
            : base(jackpotIndex, prizePool)
        {
            IsPromoEnabled = isPromoEnabled;
            PromoWinType = promoWinType;
        }
    }
}
