/*
 * Service contract whose only member is an asynchronous Initialize call.
 */
using System.Threading.Tasks;

namespace InAppPurchases
{
    public interface IPaymentService<TExtra>
    {
        Task Initialize();
    }
}
