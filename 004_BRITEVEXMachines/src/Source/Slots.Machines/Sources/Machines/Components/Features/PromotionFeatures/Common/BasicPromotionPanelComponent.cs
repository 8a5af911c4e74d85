/*
 * Shows the shared promo indicator panel on the reel scene at initialization, but only when the
 * given promotion's repository reports the promo as enabled.
 */
namespace BRITEVEX.Machines.Slots.Components.Promotions.Common
{
    internal class BasicPromotionPanelComponent<TPromoRepository> : SlotComponentBase where TPromoRepository : IPromotionRepository
    {
        private readonly TPromoRepository _repository;

        public BasicPromotionPanelComponent(PromotionsRepositoryComponent repositoryComponent)
        {
            _repository = repositoryComponent.GetRepository<TPromoRepository>();
        }

        protected override void OnInitialize()
        {
            var repository = _repository;
            if (repository.PromoEnabled)
            {
                var promoPanelView = new PromoPanelViewBase(Scenes.ReelScene);
                // Init is skipped when the reel scene has no node with the panel id, so games
                // without that panel are left untouched.
                if (promoPanelView.Valid)
                {
                    promoPanelView.Init();
                }
            }
        }
    }
}
