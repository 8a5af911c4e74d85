using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace InAppPurchases
{
    // ReSharper disable InconsistentNaming

    public interface IPurchaseService<TPurchase> where TPurchase : Purchase
    {
        // client should make a copy if needed since Fulfilled purchase can be deleted from the storage

        event Action<TPurchase> PurchaseRestored;

        bool CanMakePayments { get; }

        Task<bool> Initialize();

        Task<TPurchase> Purchase(string productName);
        Task<bool> IsUnfulfilled(string productName);
        Task<bool> Fulfill(TPurchase purchase, bool recovery);

        Task<IList<TPurchase>> GetPurchases(bool recovery);
    }
}
