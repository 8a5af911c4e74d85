using System.Threading.Tasks;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames.Infra
{
	/// <summary>
	/// The bonus game's requests to the server: the start choice and each later pick.
	/// </summary>
	public interface IMiniGameApi
	{
		Task<CommonResponse> StartBonusGameRequest(int userChoice);

		Task<CommonResponse> BonusActionRequest(int userChoice, string addInfo);
	}
}
