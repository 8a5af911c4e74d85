/*
 * Replaces the local bonus selection index with the selection reported in the server response, and
 * logs both values as a warning.
 */
using NewMinigameEngine.Selections;
using XLog;

namespace BRITEVEX.Machines.MiniGames.Infra
{
	using BRITEVEX.Shared.API.Model.GameNRE;

	public partial class Processor
	{
		private static readonly Logger Log = LogManager.Default.GetLogger(nameof(Processor));

		private void ProcessCheat(SelectionResult selectionResult, CommonResponse response)
		{
			// The warning is written before the overwrite, so it still holds the original index.
			Log.Warn($"Bonus selection {selectionResult.SelectedIndex} was answered as {response.userSelection}");
			selectionResult.SelectedIndex = response.userSelection;
		}
	}
}
