/*
 * Clan request outcomes: Unknown is zero, Success one, the rest errors.
 */
namespace BRITEVEX.Clans.API.Model
{
	public enum ClanResponseResult
	{
		Unknown = 0,
		Success = 1,
		ClanNotFoundError = 2,
		ClanTierStatusError = 3,
		AlreadyInAnotherClanError = 4,
		FullClanCapacityError = 5,
		UnknownError = 6
	}
}
