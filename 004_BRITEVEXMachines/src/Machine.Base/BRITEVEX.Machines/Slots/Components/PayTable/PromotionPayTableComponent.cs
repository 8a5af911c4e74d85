/*
 * Two promotion-aware pay table components that load the promo scene
 * "slot/popups/paytable/scene_promo.object" whenever the TPromoRepository repository reports
 * PromoEnabled. With the promotion off, they fall back to the assistant's path or to the default
 * scene. One extends DynamicPayTableComponent, so its promo popup also gets pay values drawn, and
 * the other extends DefaultPayTableComponent.
 */
using BRITEVEX.AnimationActions.Text;
using BRITEVEX.Machines.Slots.Components.PayTable.PayTableAssistant;
using BRITEVEX.Machines.Slots.Components.Promotions;
using Evtero;
using BRITEVEX.Machines.UI.Popups;
using SYDENOR.Common.View;
using EventBus;
namespace BRITEVEX.Machines.Slots.Components.PayTable
{
    internal class PromotionDynamicPayTableComponent<TPromoRepository> : DynamicPayTableComponent where TPromoRepository : IPromotionRepository
    {
        private readonly TPromoRepository _promotionRepository;
        public PromotionDynamicPayTableComponent(IOverlayFactory loadingOverlayFactory, IEventBusSubscriber eventBusSubscriber, PromotionsRepositoryComponent promotionsRepositoryComponent, IPayTableAssistant payTableAssistant = null)
            : base(loadingOverlayFactory, eventBusSubscriber, payTableAssistant)
        {
            // The repository is fetched once at construction, while PromoEnabled is read each time
            // CustomPath is evaluated.
            _promotionRepository = promotionsRepositoryComponent.GetRepository<TPromoRepository>();
        }

        protected override string CustomPath
        {
            get
            {
                // Promotion state takes precedence over the assistant: while PromoEnabled is true,
                // the assistant is not consulted at all.
                return _promotionRepository.PromoEnabled
                    ? "slot/popups/paytable/scene_promo.object"
                    : (PayTableAssistant != null ? (PayTableAssistant.IsFeaturePayTableAvailable() ? PayTableAssistant.GetPayTablePath() : string.Empty) : string.Empty);    
            }
        }
    }

    internal class PromotionsPayTableComponent<TPromoRepository> : DefaultPayTableComponent where TPromoRepository : IPromotionRepository
    {
        private readonly TPromoRepository _promotionRepository;
        public PromotionsPayTableComponent(IOverlayFactory loadingOverlayFactory, IEventBusSubscriber eventBusSubscriber, PromotionsRepositoryComponent promotionsRepositoryComponent, IPayTableAssistant payTableAssistant = null)
            : base(loadingOverlayFactory, eventBusSubscriber, payTableAssistant)
        {
            _promotionRepository = promotionsRepositoryComponent.GetRepository<TPromoRepository>();
        }

        protected override string CustomPath
        {
            get
            {
                return _promotionRepository.PromoEnabled
                    ? "slot/popups/paytable/scene_promo.object"
                    : (PayTableAssistant != null ? (PayTableAssistant.IsFeaturePayTableAvailable() ? PayTableAssistant.GetPayTablePath() : "") : "");
            }
        }
    }
}
