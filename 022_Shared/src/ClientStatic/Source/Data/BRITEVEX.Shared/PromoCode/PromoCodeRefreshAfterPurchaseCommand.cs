/*
 * After a purchase of a given reward type, reloads promo codes only if a code for that type is
 * active at that moment. After the reload it publishes a simple event on the gifts topic asking
 * for the gift count to be updated. The active flags are read before the reload, so the decision
 * rests on the state that was held before this refresh.
 */
using System.Threading.Tasks;
using EventBus;
using EventBus.Extensions;
using BRITEVEX.PromoCodes.API.Model;

namespace BRITEVEX.Shared.PromoCode
{
    public class PromoCodeRefreshAfterPurchaseCommand
    {
        private readonly IPromoCodeService _promoCodeService;
        private readonly IEventBusPublisher _eventBusPublisher;

        public PromoCodeRefreshAfterPurchaseCommand(IPromoCodeService promoCodeService, IEventBusPublisher eventBusPublisher)
        {
            _promoCodeService = promoCodeService;
            _eventBusPublisher = eventBusPublisher;
        }

        public async Task Execute(RewardType type)
        {
            if (ShouldUpdate(type))
            {
                await _promoCodeService.RefreshPromoCodes();
                
                // Runs only after the refresh task completes; if the refresh throws, this event is
                // not published.
                _eventBusPublisher.PublishSimple("BRITEVEX.Arena:Gifts", "UpdateGiftCount");
            }
        }
        
        /// <summary>
        /// Reward types other than Coins, Piggy and Gems never trigger a refresh.
        /// </summary>
        public bool ShouldUpdate(RewardType type)
        {
            switch (type)
            {
                case RewardType.Coins:
                    return _promoCodeService.IsAnyActiveCoinsPromocode;
                case RewardType.Piggy:
                    return _promoCodeService.IsAnyActivePiggyPromoCode;
                case RewardType.Gems:
                    return _promoCodeService.IsAnyActiveGemsPromoCode;
                default:
                    return false;
            }
        }
    }
}
