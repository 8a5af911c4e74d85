/*
 * In-app event kinds with explicit values; the numbering jumps from 5 to 18.
 */
namespace BRITEVEX.Shared.API
{
	public enum InAppEventType
	{
		BackToLobby = 0,
		PaybackClick = 1,
		BeforeGoldenSpin = 2,
		PerksPlusPiggy = 3,
		PerksPlusMgap = 4,
		StartGame = 5,
		DailyDashLucy = 18,
		SweepstakesGallery = 19
	}
}
