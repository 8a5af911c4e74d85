/*
 * Sends an allow or reject decision on a candidate's join request and returns the private-join
 * outcome.
 */
using System.Threading.Tasks;
using BRITEVEX.Clans.API.Model;

namespace BRITEVEX.Clans.API.Interfaces.Service
{
	public interface IClanJoinConfirmService
	{
		Task<PrivateClanJoinResult> SendJoinConfirmation(string candidateUserId, JoinRequestDecision joinRequestDecision);
	}
}
