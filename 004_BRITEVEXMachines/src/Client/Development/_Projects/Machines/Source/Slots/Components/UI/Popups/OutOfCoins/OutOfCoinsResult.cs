/*
 * Out-of-coins popup outcome: close, buy coins, or continue.
 */
namespace BRITEVEX.Machines.UI.Popups.OutOfCoins
{
	public enum OutOfCoinsResult
	{
		Close,
		BuyCoins,
		// value chosen
		Continue
	}
}
