/*
 * Carries the outcome of creating a transaction as two plain strings.
 */
namespace BRITEVEX.Shared.Payments.Service
{
	public class CreateTransactionResult
	{
		public string TransactionId;
		public string Error;
	}
}
