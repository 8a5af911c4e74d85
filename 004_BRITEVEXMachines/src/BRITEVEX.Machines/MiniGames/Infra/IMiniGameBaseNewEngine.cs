/*
 * Async hooks for starting or restoring a mini game, each with its own preload step.
 */
using System.Threading.Tasks;

namespace BRITEVEX.Machines.MiniGames.Infra
{
	public interface IMiniGameBaseNewEngine
	{
		Task OnStart();

		Task OnRestore();

		Task OnStartPreload();

		Task OnRestorePreload();
	}
}
