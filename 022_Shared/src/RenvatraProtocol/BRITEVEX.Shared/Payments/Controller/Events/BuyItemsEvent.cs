/*
 * Event that hands a purchase result to the payment page controller, which completes with it.
 */
using Core.Controllers.Infra.Events;
using BRITEVEX.Shared.Payments.Results;

namespace BRITEVEX.Shared.Payments.Controller.Events
{
    public class BuyItemsEvent : IEvent
    {
        public BuyResultBase Result;
    }
}
