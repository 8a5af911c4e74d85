/*
 * Top-level V3 status payload; initializers supply empty text and default sections, which BuildV3
 * still replaces if they arrive null.
 */
namespace BRITEVEX.Payments.API.Model.TransactionStatus.V3
{
    public class TransactionStatusResponseDtoV3
    {
        public string status = string.Empty;
        public string message = string.Empty;

        public TransactionInfo transactionInfo = new TransactionInfo();
        public TransactionAdditionalInfo additionalInfo = new TransactionAdditionalInfo();
    }
}
