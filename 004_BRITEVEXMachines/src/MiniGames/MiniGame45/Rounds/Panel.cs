/*
 * A panel scene that holds the picks counter, the total-win text and the round instruction. These
 * objects are looked up only in OnInitialize, so every setter below depends on it having run
 * first. SetRound switches the instruction to "round_N" and attaches the round's scene as a child
 * of the panel.
 */
using Evtero.Scene;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame45.Rounds
{
	internal class Panel : SceneBase
	{
		private TextSceneObject _picks;
		private TextSceneObject _totalWin;
		private SceneObject _instruction;

		protected override string ScenePath
		{
			get { return "bonus/panel/scene.object"; }
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();
			_picks = Scene.ById<TextSceneObject>("picks_txt");
			_totalWin = Scene.ById<TextSceneObject>("totalwin_txt");
			_instruction = Scene.ById<SceneObject>("txt_rounds");
		}

		internal void SetRound(SceneObject round, int index)
		{
			_instruction.ToState($"round_{index}");
			Scene.AddChild(round);
		}

		internal void Init(int picks, int totalWin)
		{
			_picks.ChangeText(picks);
			_totalWin.ChangeText(totalWin);
		}

		internal void UpdatePicks(long picks)
		{
			_picks.ChangeText(picks);
		}

		internal void UpdateTotalWin(double totalWin)
		{
			_totalWin.ChangeText(totalWin);
		}
	}
}
