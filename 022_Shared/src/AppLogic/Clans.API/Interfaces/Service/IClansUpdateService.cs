/*
 * Adds clan editing and membership operations to the read service; most return an ExecutionResult,
 * while create-or-update and join return richer models.
 */
using System.Threading.Tasks;
using BRITEVEX.Clans.API.Model;

namespace BRITEVEX.Clans.API.Interfaces.Service
{
	public interface IClansUpdateService : IClansService
	{
		Task<ClanModel> CreateOrUpdateClan(ClanEditableModel model);
		Task<ExecutionResult> LeaveClan();
		Task<JoinClanModel> JoinClan(string clanId);
		Task<ExecutionResult> CancelJoiningClan(string clanId);
		Task<ExecutionResult> KickOutMember(string memberId);
		Task<ExecutionResult> QuickJoin();
	}
}
