/*
 * Sticky wild promotion component that, after base construction, reads its promo info from the
 * sticky scatter repository instead.
 */
namespace BRITEVEX.Machines.Slots.Components.Promotions.StickyScatter
{
    using BRITEVEX.Machines.Slots.Components.Promotions.StickyWilds;

    internal class StickyScatterWildWithPromoComponent : StickyWildWithPromoComponent
    {
        public StickyScatterWildWithPromoComponent(PromotionsRepositoryComponent repositoryComponent)
            : base(repositoryComponent)
        {
            PromoInfo = repositoryComponent.GetRepository<StickyScatterPromoRepository>();
        }
    }
}
