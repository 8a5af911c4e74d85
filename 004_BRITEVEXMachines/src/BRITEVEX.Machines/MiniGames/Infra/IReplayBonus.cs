/*
 * Shows a custom end popup built from a formula string and returns its result.
 */
using System.Threading.Tasks;
using SYDENOR.Common.UI;

namespace BRITEVEX.Machines.MiniGames.Infra
{
	public interface IReplayBonus
	{
		Task<OperationResult<MiniGameResult>> ShowCustomEndPopup(string formula);
	}
}
