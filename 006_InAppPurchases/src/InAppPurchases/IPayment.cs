/*
 * Payment view independent of the purchase type: product, purchase and extra are read-only, while
 * the verification outcome fields can be set.
 */
namespace InAppPurchases
{
    public interface IPayment<TExtra>
    {
        string ProductName { get; }

        Purchase Purchase { get; }

        TExtra Extra { get; }

        VerifyStatus VerifyStatus { get; set; }

        PaymentError Error { get; set; }

        string ErrorDescription { get; set; }

        PaymentWarning Warning { get; set; }
    }
}
