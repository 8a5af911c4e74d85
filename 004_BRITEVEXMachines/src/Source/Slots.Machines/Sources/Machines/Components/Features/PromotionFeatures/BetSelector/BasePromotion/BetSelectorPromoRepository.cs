/*
 * Extends the paytable-icon repository with the promo win type of the latest spin. The win type is
 * recomputed on every SetResponse from the icon ids in the response.
 */
using System.Linq;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Promotions.Common;

namespace BRITEVEX.Machines.Slots.Components.Promotions.BetSelector
{
    public class BetSelectorPromoRepository : PaytableIconPromoRepositoryBase
    {
        public BetSelectorPromoWinType PromoWinType { get; private set; }

        // ReSharper disable once StringLiteralTypo
        public BetSelectorPromoRepository() : base(BetSelectorPromoConstants.BetSelectorPromoIconName) {}

        public override void SetResponse(SpinResponseEx response)
        {
            base.SetResponse(response);

            // Bronze is checked first, so a spin holding both bronze and silver icons counts as
            // bronze. A spin with neither icon defaults to gold.
            if (response.Icons.Any(icon => icon.IconId == BetSelectorPromoConstants.BetSelectorPromoBronzeIconIndex))
            {
                PromoWinType = BetSelectorPromoWinType.PromoBronze;
            }
            else if (response.Icons.Any(icon => icon.IconId == BetSelectorPromoConstants.BetSelectorPromoSilverIconIndex))
            {
                PromoWinType = BetSelectorPromoWinType.PromoSilver;
            }
            else
            {
                PromoWinType = BetSelectorPromoWinType.PromoGold;
            }
        }
    }
}
