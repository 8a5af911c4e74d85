using System.Threading.Tasks;

namespace InAppPurchases
{
    // Verifier of a payment that carries the game's payload; it sets the payment's VerifyStatus.
    public interface IPaymentVerifier<TPurchase, TExtra>
        where TPurchase : Purchase
        where TExtra : class, new()
    {
        Task Verify(Payment<TPurchase, TExtra> payment);
    }
}
