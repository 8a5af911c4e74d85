/*
 * Six bonus icon display states, numbered zero to five, FreeCoins default.
 */
namespace BRITEVEX.Arena.Panels.UI
{
	internal enum BonusVisualState
	{
		FreeCoins,
		MegaBonus,
		LottoBonus,
		Timer,
		LottoTimer,
		StarDiceTimer,
	}
}
