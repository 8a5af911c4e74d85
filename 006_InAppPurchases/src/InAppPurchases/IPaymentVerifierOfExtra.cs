/*
 * Asynchronous verifier for a payment; the extra type must be a class with a parameterless
 * constructor.
 */
using System.Threading.Tasks;

namespace InAppPurchases
{
    public interface IPaymentVerifier<TPurchase, TExtra>
        where TPurchase : Purchase
        where TExtra : class, new()
    {
        Task Verify(Payment<TPurchase, TExtra> payment);
    }
}
