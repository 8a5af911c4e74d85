/*
 * Supplies win and lose animations for a round whose scene holds an object with id "canon", found
 * once in OnInitialize. A win shows the item's level amount, runs the canon states, plays sounds,
 * and updates the total win only after a fixed wait.
 */
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame14NewEngine.Rounds
{
	internal class BaseRound0 : BaseRound
	{
		private SceneObject _canon;

		public BaseRound0(string path, int itemsCount, RoundTransferDto dto)
			: base(path, itemsCount, dto)
		{
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();

			_canon = Scene.ById("canon");
		}

		protected override async Task ProccessWinAnimation(SceneObject selectedItem, MiniGame14Dto dto)
		{
			var resultWinTmp = selectedItem.ById<SceneObject>("result_win");
			resultWinTmp.ChangeText(dto.LevelAmount);

			// States are keyed by user_selection: selection 2 gives canon2, then canon_anim2 (both
			// awaited), then canon_anim2_2 without waiting.
			await _canon.ToStateAsync($"canon{dto.user_selection}");
			await _canon.ToStateAsync($"canon_anim{dto.user_selection}");
			var canonAnimationState = $"canon_anim{dto.user_selection}_2";
			_canon.ToState(canonAnimationState);

			selectedItem.ToState("win");

			PlayWinSound();
			PlayCanonFireSound();

			await Scene.WaitAsync(3200.0f);

			_totalWin.ChangeText(dto.amount);
		}

		protected override async Task ProccessLoseAnimation(SceneObject selectedItem, MiniGame14Dto dto)
		{
			PlayCanonFireSound();
			await selectedItem.ToStateAsync("lose");
		}

		private void PlayCanonFireSound()
		{
			_loseSound.ToState("default");
			_loseSound.ToState("play");
		}
	}
}
