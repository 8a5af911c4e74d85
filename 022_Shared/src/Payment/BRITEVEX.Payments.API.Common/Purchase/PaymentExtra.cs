/*
 * Mutable per-payment record of identifiers, tokens, status text and retry timestamps, with
 * helpers that turn it into a validation header map and a log string.
 */
using System.Collections.Generic;
using System.Text;
using JetBrains.Annotations;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.Payments.API.Model.TransactionStatus;

namespace BRITEVEX.Payments.API.Model
{
    public class PaymentExtra
    {
        public PaymentType PaymentType;
        public int PaymentTypeId;
        public string TransactionId;
        public string AuthToken;
        public string ClientToken;
        public string TransactionStatus;
        public string OfferId;
        public string GameId;
        public string UserId;
        public long TransactionNotFoundTimestamp;
        public long TransactionNeedRetryTimestamp; 
        
        public ITransactionStatusModel TransactionStatusResponse;

        public bool IsInternalPurchase;

        /// <summary>
        /// Builds a new dictionary on each call and adds the transaction id under the
        /// transactionTicket key only when it is non-empty, so an unset id yields an empty map
        /// rather than an entry with a null value.
        /// </summary>
        public IDictionary<string, string> GetValidationValues()
        {
            var headers = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(TransactionId))
            {
                headers["transactionTicket"] = TransactionId;
            }

            return headers;
        }

        /// <summary>
        /// Always lists payment type, transaction id and user id, with null values formatted as
        /// empty text; the quoted status is appended only when non-empty, e.g. PaymentType: Coins,
        /// TransactionId: t1, UserId: u1.
        /// </summary>
        public override string ToString()
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.AppendFormat("PaymentType: {0}, TransactionId: {1}, UserId: {2}", PaymentType, TransactionId, UserId);

            if (!string.IsNullOrEmpty(TransactionStatus))
            {
                stringBuilder.AppendFormat(", TransactionStatus: \"{0}\"", TransactionStatus);
            }

            return stringBuilder.ToString();
        }
    }
}
