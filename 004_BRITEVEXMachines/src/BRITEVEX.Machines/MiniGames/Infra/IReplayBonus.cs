using System.Threading.Tasks;
using SYDENOR.Common.UI;

namespace BRITEVEX.Machines.MiniGames.Infra
{
	/// <summary>
	/// Shows the bonus game's end popup (with the replay offer where it is available) for the win formula.
	/// </summary>
	public interface IReplayBonus
	{
		Task<OperationResult<MiniGameResult>> ShowCustomEndPopup(string formula);
	}
}
