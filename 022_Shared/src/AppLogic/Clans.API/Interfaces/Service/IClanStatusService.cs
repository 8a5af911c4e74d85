/*
 * Asynchronously reports whether the current user belongs to a clan.
 */
using System.Threading.Tasks;

namespace BRITEVEX.Clans.API.Interfaces.Service
{
	public interface IClanStatusService
	{
		Task<bool> IsCurrentUserInClan();
	}
}
