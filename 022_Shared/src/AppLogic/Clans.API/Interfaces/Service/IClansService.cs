/*
 * Read-side clan service built on the status check: it refreshes and reads user clan statuses,
 * loads clan models fresh or cached, lists members and clans, and searches clan ids by phrase with
 * an offset.
 */
using System.Threading.Tasks;
using BRITEVEX.Clans.API.Model;
using BRITEVEX.Clans.API.Model.Dto;

namespace BRITEVEX.Clans.API.Interfaces.Service
{
	public interface IClansService : IClanStatusService
	{
		Task<ExecutionResult> RefreshUserClanStatuses();
		Task<UserClanStatusesModel> GetUserClanStatuses();

		Task<ClanModel> GetClanModel(string clanId);
		Task<ClanModel> GetCachedClanModel(string clanId);

		Task<ClanUserListModel> GetClanUserList(string clanId, Evtero.Size avatarSize);

		Task<ClanListModel> GetClanInfoList(string[] ids);

		Task<FoundClansDto> FindClansIds(string phrase, int offset);
	}
}
