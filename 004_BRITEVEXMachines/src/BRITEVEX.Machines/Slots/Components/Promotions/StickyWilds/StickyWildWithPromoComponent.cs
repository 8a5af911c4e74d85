/*
 * Runs the sticky-wild behaviour only while a promotion is active, by skipping the base start and
 * stop whenever HasPromo is false.
 */
namespace BRITEVEX.Machines.Slots.Components.Promotions.StickyWilds
{
    /// <summary>
    /// Sticky wild component with control by PromoInfo
    /// </summary>
    public class StickyWildWithPromoComponent : StickyWildComponent
    {
        PromotionInfoComponent _promoInfo;

        public StickyWildWithPromoComponent(PromotionInfoComponent promoInfoComponent)
        {
            _promoInfo = promoInfoComponent;
        }

        public StickyWildWithPromoComponent(PromotionsRepositoryComponent repositoryComponent)
        {
        }

        protected IPromotionRepository PromoInfo { get; set; }

        /// <summary>
        /// A PromoInfo repository, when set, takes precedence; otherwise the answer comes from the
        /// promotion info component given to the first constructor.
        /// </summary>
        private bool HasPromo()
        {
            return PromoInfo != null ? PromoInfo.PromoEnabled : _promoInfo.StickyWild.HasPromo();
        }

        protected override void OnStart()
        {
            if (HasPromo())
            {
                base.OnStart();
            }
        }

        protected override void OnStop()
        {
            if (HasPromo())
            {
                base.OnStop();
            }
        }
    }
}
