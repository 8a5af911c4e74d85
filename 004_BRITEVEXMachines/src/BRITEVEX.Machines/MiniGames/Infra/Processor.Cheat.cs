using NewMinigameEngine.Selections;
using XLog;

namespace BRITEVEX.Machines.MiniGames.Infra
{
	using BRITEVEX.Shared.API.Model.GameNRE;

	public partial class Processor
	{
		private static readonly Logger Log = LogManager.Default.GetLogger(nameof(Processor));

		// The server answered for another pick than the player's (a cheat set for the bonus on the server):
		// the round goes on with the server's pick, so the result shown matches the one paid.
		private void ProcessCheat(SelectionResult selectionResult, CommonResponse response)
		{
			Log.Warn($"Bonus selection {selectionResult.SelectedIndex} was answered as {response.userSelection}");
			selectionResult.SelectedIndex = response.userSelection;
		}
	}
}
