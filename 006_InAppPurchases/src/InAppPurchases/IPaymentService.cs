using System.Threading.Tasks;

namespace InAppPurchases
{
    // The store's payment service of payments carrying the app's extra (IPayment<TExtra>), as the arena's loading
    // starts it: InitializePaymentsExtender awaits its initialization on the main thread.
    public interface IPaymentService<TExtra>
    {
        Task Initialize();
    }
}
