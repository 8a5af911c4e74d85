/*
 * Internal two-value enum: Cancelled is the zero default and ClickOpenPaymentPage is 1.
 */
namespace BRITEVEX.Shared.Boosters
{
    internal enum UserAction
    {
        Cancelled,
        ClickOpenPaymentPage
    }
}
