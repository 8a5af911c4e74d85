/*
 * Exposes a PromotionsRepository and accepts a new one through UpdateState.
 */
using BRITEVEX.Promotions.Repository;

namespace BRITEVEX.Promotions.Contracts
{
    public interface IPromotionProvider
    {
        PromotionsRepository Promotions { get; }

        void UpdateState(PromotionsRepository promotions);
    }
}
