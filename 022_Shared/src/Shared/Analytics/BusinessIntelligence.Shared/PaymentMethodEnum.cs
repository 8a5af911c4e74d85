/*
 * Static holder for one shared PaymentMethods value, Default (0) until assigned.
 */
using BRITEVEX.Shared.Payments.Model;

namespace BRITEVEX.Shared.Analytics.EventStreaming.Events
{
    public static class PaymentMethodHolder
    {
        public static PaymentMethods PaymentMethod;
    }
}
