using System.Threading.Tasks;

namespace BRITEVEX.Machines.MiniGames.Infra
{
	/// <summary>
	/// A mini game on the new engine: started fresh or restored, each with its preload step.
	/// </summary>
	public interface IMiniGameBaseNewEngine
	{
		Task OnStart();

		Task OnRestore();

		Task OnStartPreload();

		Task OnRestorePreload();
	}
}
