/*
 * Result of collecting gifts, with a success flag and the collected tokens, plus a shared Empty
 * instance that reports failure.
 */
namespace BRITEVEX.GiftCoupons.API.Command
{
	public class GiftCollectCommandResult
	{
		public static GiftCollectCommandResult Empty = new GiftCollectCommandResult
		{
			IsCollectedSuccessfully = false,
			CollectedTokens = new string[0]
		};

		public bool IsCollectedSuccessfully;
		public string[] CollectedTokens;
	}
}
