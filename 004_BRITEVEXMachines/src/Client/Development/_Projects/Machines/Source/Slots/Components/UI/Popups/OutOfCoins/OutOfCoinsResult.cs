namespace BRITEVEX.Machines.UI.Popups.OutOfCoins
{
	public enum OutOfCoinsResult
	{
		Close,
		BuyCoins,
		// The popup left without an answer (BalanceCheckOnlyPiggyController goes on with its flow). value chosen: no file of the sources gives it
		Continue
	}
}
