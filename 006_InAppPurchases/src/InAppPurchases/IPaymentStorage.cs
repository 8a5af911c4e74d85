/*
 * Holds payments of one type, which callers change one payment at a time and read back together as
 * an array.
 */
namespace InAppPurchases
{
    public interface IPaymentStorage<TPayment, TPurchase>
        where TPayment : PaymentBase<TPurchase>
        where TPurchase : Purchase
    {
        void AddPayment(TPayment payment);
        void UpdatePayment(TPayment payment);
        void RemovePayment(TPayment payment);
        TPayment[] GetPayments();
    }
}
