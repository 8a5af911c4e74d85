/*
 * Assembly-internal user actions: Cancelled 0 and ClickOpenPaymentPage 1.
 */
namespace BRITEVEX.Shared.Boosters
{
    internal enum UserActions
    {
        Cancelled,
        ClickOpenPaymentPage,
    }
}
