/*
 * Transaction, offer and game ids from creating a transaction, plus an Error string.
 */
namespace BRITEVEX.Payments.API.Model.Result
{
    public class CreateTransactionResult
    {
        public string TransactionId;
        public string OfferId;
        public string GameId;
        public string Error;
    }
}
