/*
 * Two public double fields, amount and balance, form the gift-collect response shape.
 */
namespace BRITEVEX.Shared.API
{
	public class LucyGiftCollectResponse
	{
		public double amount;
		public double balance;
	}
}
