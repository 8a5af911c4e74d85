/*
 * Game 320 scatter icon indexes; None is -1, which lies outside every other member's index.
 */
namespace BRITEVEX.Machines.Slots.Games.Game320
{
	public enum ScatterIcons
	{
		None = -1,
		StickyWild = 0,
		Ordinary = 1,
		FreeSpinStickyWild = 14,
		FreeSpinOrdinary = 15,
		SecretStickyWild = 28,
		SecretOrdinary = 29,
		SecretFreeSpinsStickyWild = 30,
		SecretFreeSpinsOrdinary = 31
	}
}
