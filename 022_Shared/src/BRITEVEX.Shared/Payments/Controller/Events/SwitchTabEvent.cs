/*
 * Event carrying the payment page tab to switch to.
 */
using Core.Controllers.Infra.Events;
using BRITEVEX.Payments.API.Model;

namespace BRITEVEX.Shared.Payments.Controller.Events
{
    public class SwitchTabEvent : IEvent
    {
        public PaymentPageTabs TargetTab;
    }
}
