/*
 * When the binder is constructed, it routes the GetPromoCodeModels and RedeemPromoCode messages on
 * the promo codes topic to their command classes.
 */
using EventBus;
using BRITEVEX.EventBusExtensions.Commands;

namespace BRITEVEX.Shared.PromoCode.Command
{
    public class PromoCodeCommandBinder : GenericCommandBinder
    {
        public PromoCodeCommandBinder(IEventBusSubscriber subscriber) : base(subscriber, "PromoCodesEventBusTopic")
        {
            Bind("GetPromoCodeModels").To<GetPromoCodeModelsCommand>().Build();
            Bind("RedeemPromoCode").To<RedeemPromoCodeCommand>().Build();
        }
    }
}
