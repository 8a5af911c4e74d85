/*
 * Analytics contract: initialize, read a referral asynchronously, send named events, and report
 * sales with their payment.
 */
using System.Threading.Tasks;
using BRITEVEX.Shared.Payments.Service;

namespace BRITEVEX.Shared.Analytics
{
    public interface IAdx
    {
        Task Initialize();

        Task<string> Referral { get; }

        Task SendEvent(string eventName, string data = null);

        Task SendSaleEvent(string data, IPayment payment);
    }
}
