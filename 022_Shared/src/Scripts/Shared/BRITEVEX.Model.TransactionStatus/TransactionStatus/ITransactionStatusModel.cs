/*
 * Read-only view of one payment transaction: its status text, ticket, ids, cost, points and extra
 * purchase details.
 */
namespace BRITEVEX.Payments.API.Model.TransactionStatus
{
    public interface ITransactionStatusModel
    {
        string Status { get; }
        string TransactionTicket { get; }
        string Message { get; }
        /// <summary>
        /// Nullable, so callers must handle a missing id; TryGetTransactionSourceType gives a typed
        /// lookup with a bool success result.
        /// </summary>
        int? TransactionSourceTypeId { get; }
        int PaymentPageId { get; }
        int PaymentOptionId { get; }
        int PaymentPageAttributeId { get; }
        int SkuId { get; }
        long SrPoints { get; }
        string UserId { get; }
        double Cost { get; }
        int PaymentPageTypeId { get; }
        PurchaseSpecificInfo PurchaseSpecificInfo { get; }
        TransactionAdditionalInfo AdditionalInfo { get; }
        bool TryGetTransactionSourceType(out TransactionSourceType transactionSourceType);
    }
}
