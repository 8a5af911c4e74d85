/*
 * Generic API that updates a payment's transaction, with a recovery flag, and returns a TStatus.
 */
using System.Threading.Tasks;

namespace BRITEVEX.Shared.Payments.Service
{
    public interface IPaymentApi<TStatus>
    {
        Task<TStatus> UpdateTransaction(IPayment payment, bool recovery);
    }
}
