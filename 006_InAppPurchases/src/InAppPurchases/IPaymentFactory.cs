/*
 * Creates payments of one type for a product name, either fresh or wrapping a given purchase.
 */
namespace InAppPurchases
{
    public interface IPaymentFactory<out TPayment, in TPurchase>
        where TPayment : PaymentBase<TPurchase>
        where TPurchase : Purchase
    {
        TPayment Create(string productName);
        TPayment Create(string productName, TPurchase purchase);
    }
}
