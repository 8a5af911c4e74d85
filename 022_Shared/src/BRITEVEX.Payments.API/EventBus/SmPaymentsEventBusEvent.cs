/*
 * Event-name constant for the payments event bus, whose value equals its member name.
 */
namespace BRITEVEX.Payments.API.EventBus
{
    public static class SmPaymentsEventBusEvent
    {
        public const string PaymentCanceledByUser = "PaymentCanceledByUser";
    }
}
