/*
 * Flags for what the billing service supports; values combine bitwise, so 3 means both.
 */
using System;

namespace InAppPurchases.GooglePlay
{
    [Flags]
    public enum BillingServiceCapabilities
    {
        None = 0,
        InApps = 1,
        Subscriptions = 2,
    }
}
