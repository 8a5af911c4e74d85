/*
 * Implements the piggy promotion view by publishing one event per method on the "Promotions.UI"
 * channel.
 */
using EventBus;
using EventBus.Extensions;

using BRITEVEX.Promotions.Contracts.View;
using BRITEVEX.PiggyBank.API.Events;

namespace BRITEVEX.Shared.Promotion.PiggyBank
{

    public class PiggyPromoUiMediator : IPiggyPromotionView
    {

        private readonly IEventBusPublisher _eventBusPublisher;

        public PiggyPromoUiMediator(IEventBusPublisher eventBusPublisher)
        {
            _eventBusPublisher = eventBusPublisher;

        }

        public void UpdatePiggyBadgeMoreCoinsPercentage(double coinsPercentage)
        {
            // This is the only event here with a payload: the percentage is wrapped in
            // PiggyBankBadgeData, while the other methods use PublishSimple with no data.
            _eventBusPublisher.Publish("Promotions.UI", "UpdatePiggyBadgeMoreCoins", new PiggyBankBadgeData(coinsPercentage));
        }

        public void ShowPiggyDayBadge()
        {
            _eventBusPublisher.PublishSimple("Promotions.UI", "ShowPiggyDayBadge");

        }

        public void ShowPiggyHappyHourBadge()
        {
            _eventBusPublisher.PublishSimple("Promotions.UI", "ShowPiggyHappyHourBadge");
        }

        public void HidePiggyBadge()
        {
            _eventBusPublisher.PublishSimple("Promotions.UI", "HidePiggyBadge");
        }
    }
}
