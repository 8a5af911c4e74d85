/*
 * Scatter popup outcomes for game 338, with Error explicitly set to 0.
 */
namespace BRITEVEX.Machines.Slots.Games.Game338
{
	internal enum ScatterPopupResultType : int
	{
		Error = 0,
		BonusGame = 1,
		RegularFreespins = 2,
		WildReelsFreespins = 3
	}
}
