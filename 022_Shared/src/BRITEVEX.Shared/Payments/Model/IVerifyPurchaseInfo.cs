/*
 * Read-only record of one purchase verification call: the request URI and query, the response
 * status code and body, and the transaction status and message, all as strings.
 */
namespace BRITEVEX.Shared.Payments.Model
{
    public interface IVerifyPurchaseInfo
    {
        string Uri { get; }
        string Query { get; }
        string StatusCode { get; }
        string Response { get; }
        string TransactionStatus { get; }
        string TransactionMessage { get; }
    }
}
