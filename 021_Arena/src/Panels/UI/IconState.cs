namespace BRITEVEX.Arena.Panels.UI
{
	internal enum BonusVisualState
	{
		FreeCoins,
		MegaBonus,
		LottoBonus,
		Timer,
		LottoTimer,
		StarDiceTimer, // the timer of the VIP mission and tip-of-the-day bonuses (BonusTypeExt.GetTimerVisualState)
	}
}
