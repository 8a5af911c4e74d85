/*
 * Clan status values: In, Requested, or Unknown as the zero default.
 */
namespace BRITEVEX.Clans.API.Model
{
	public enum ClanStatus
	{
		Unknown = 0,
		In = 1,
		Requested = 2
	}
}
