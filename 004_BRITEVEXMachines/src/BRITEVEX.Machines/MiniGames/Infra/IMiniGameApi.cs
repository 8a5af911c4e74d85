/*
 * Sends the bonus start request and the per-action request, each with the user's choice, and
 * returns the common response.
 */
using System.Threading.Tasks;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames.Infra
{
	public interface IMiniGameApi
	{
		Task<CommonResponse> StartBonusGameRequest(int userChoice);

		Task<CommonResponse> BonusActionRequest(int userChoice, string addInfo);
	}
}
