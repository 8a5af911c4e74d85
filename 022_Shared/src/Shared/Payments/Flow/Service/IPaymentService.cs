/*
 * Payment service contract: CreatePayment builds an IPayment from a product name, and Buy takes it
 * and returns a Task. Four events report purchase success, failure, recovery and failed recovery,
 * each passing the payment and a TransactionStatusResponse.
 */
using System;
using System.Threading.Tasks;
using BRITEVEX.Shared.Payments.Model;

namespace BRITEVEX.Shared.Payments.Service
{
    public interface IPaymentService
    {
        event Action<IPayment, TransactionStatusResponse> Purchased;
        event Action<IPayment, TransactionStatusResponse> PurchaseFailed;
        event Action<IPayment, TransactionStatusResponse> PurchaseRecovered;
        event Action<IPayment, TransactionStatusResponse> PurchaseRecoverFailed;
        
        Boolean CanMakePayments { get; }

        void Initialize();

        [Obsolete("This code is obsolete. Not used anymore")]
        void RunRecovery();

        IPayment CreatePayment(string productName);

        Task Buy(IPayment payment);
    }
}
