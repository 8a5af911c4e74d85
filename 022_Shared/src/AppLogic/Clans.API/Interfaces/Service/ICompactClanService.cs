/*
 * Builds a compact clan model with avatars at the requested size.
 */
using System.Threading.Tasks;
using BRITEVEX.Clans.API.Model;

namespace BRITEVEX.Clans.API.Interfaces.Service
{
	public interface ICompactClanService
	{
		Task<CompactClanModel> GetCompactClanModel(Evtero.Size avatarSize);
	}
}
