/*
 * Mutable payment record holding a product name, transaction and user ids, a string transaction
 * status, verification state, error and warning fields, a read-only Purchase, a dictionary of
 * validation values and two long timestamps. IPaymentService.CreatePayment returns one, Buy takes
 * it, and IPaymentApi.UpdateTransaction sends it.
 */
using System.Collections.Generic;
using InAppPurchases;

namespace BRITEVEX.Shared.Payments.Service
{
    public interface IPayment
    {
        string ProductName { get; set; }
        [System.Obsolete("This code is obsolete. Not used anymore")]
        PaymentType PaymentType { get; set; }

        string TransactionId { get; set; }
        string TransactionStatus { get; set; }
        string UserId { get; set; }

        VerifyStatus VerifyStatus { get; set;}

        PaymentError Error { get; set; }
        string ErrorDescription { get; set; }
        PaymentWarning Warning { get; set; }

        Purchase Purchase { get; }

        IDictionary<string, string> GetValidationValues();

        long TransactionNotFoundTimestamp { get; set; }

        long TransactionNeedRetryTimestamp { get; set; }
    }
}
