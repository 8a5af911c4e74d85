/*
 * Runs a four-stage bonus game in which sub-rounds play one at a time over a shared background
 * scene. A start popup opens a fresh game, and each sub-round's result updates the total win until
 * a result reports the game finished, which leads to the finish popup. The preload methods build
 * the scenes that the start and restore methods then show. Restoring reads saved state and either
 * replays the intro or resumes at the saved round. Rounds advance through an ItemSwitcher, and
 * after MoveNext the round just played is read back as PreviousItem.
 */
using System.Threading.Tasks;
using NewMinigameEngine.Helpers;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.MiniGames.MiniGame21.Rounds;

namespace BRITEVEX.Machines.MiniGames.MiniGame21
{
	public class MiniGame : MiniGameBaseNewEngine
	{
		#region Constants

		public const int DelayBetweenRounds = 2000;
		public const int DelayBetweenAnimation = 1000;

		#endregion

		#region Fields

		private readonly ItemSwitcher<Common.Rounds.BaseRound> _rounds;

		#endregion

		#region Private Properties

		private Common.Popups.StartPopupBase _startPopup;
		private BackgroundRound _baseRound;

		#endregion

		#region Constructors

		public MiniGame()
		{
			// Path indexes run from one and name indexes from zero, so the first sub-round loads
			// "bonus/round1/scene.object" and is named "round0". The first three sub-rounds get 5
			// as their second argument and the fourth gets 4.
			var subRound1 = new SubRound(GetSubRoundPathByIndex(1), 5, GetSubRoundName(0));
			var subRound2 = new SubRound(GetSubRoundPathByIndex(2), 5, GetSubRoundName(1));
			var subRound3 = new SubRound(GetSubRoundPathByIndex(3), 5, GetSubRoundName(2));
			var subRound4 = new SubRound(GetSubRoundPathByIndex(4), 4, GetSubRoundName(3));

			_rounds = new ItemSwitcher<Common.Rounds.BaseRound>(
				new Common.Rounds.BaseRound[]
				{
					subRound1,
					subRound2,
					subRound3,
					subRound4
				});
		}

		#endregion

		#region Overriden Methods

		public override async Task OnStart()
		{
			await IntroRound();
		}

		public override async Task OnRestore()
		{
			var dto = Processor.ProcessRestore<Restore21Dto>(new Restore21Converter());

			// CurrentRound counts from one, so a value of zero or below means no round was started
			// and the intro plays.
			if (dto.CurrentRound <= 0)
			{
				await IntroRound();
			}
			else
			{
				Engine.SetAsCurrentScene(_baseRound.Scene, true);
				await DoResotreRound(dto);
			}
		}

		public override async Task OnStartPreload()
		{
			_startPopup = await Engine.BuildSceneAsync(
				() => new Common.Popups.StartPopupBase("start"));

			_baseRound = await Engine.BuildSceneAsync(
				() => new BackgroundRound());

			await Engine.BuildSceneAsync(
				() => _rounds.CurrentItem);
		}

		public override async Task OnRestorePreload()
		{
			var dto = Processor.ProcessRestore<Restore21Dto>(new Restore21Converter());

			_baseRound = await Engine.BuildSceneAsync(
				() => new BackgroundRound());

			if (dto.CurrentRound > 0)
			{
				// Converts the one-based saved round to a switcher index: a CurrentRound of 2
				// selects index 1, the second sub-round.
				_rounds.MoveToIndex(dto.CurrentRound - 1);
				await Engine.BuildSceneAsync(
					() => _rounds.CurrentItem);
			}
			else
			{
				// With no saved round, OnRestore will play the intro, so the same scenes as
				// OnStartPreload are built.
				_startPopup = await Engine.BuildSceneAsync(
					() => new Common.Popups.StartPopupBase("start"));

				_baseRound = await Engine.BuildSceneAsync(
					() => new BackgroundRound());

				await Engine.BuildSceneAsync(
					() => _rounds.CurrentItem);
			}
		}

		#endregion

		#region Private Methods

		private async Task IntroRound()
		{
			Engine.SetAsCurrentScene(_baseRound.Scene, true);
			Engine.AddAsPopup(_startPopup.Scene, true, true, 0.5f);
			// Waits for the player to dismiss the start popup, which is then removed and disposed
			// before the first round begins.
			await _startPopup.WaitForResult();

			Engine.RemovePopup(true);

			_startPopup.Dispose();

			await DoRound();
		}

		private async Task DoRound()
		{
			// Plays the current sub-round, then calls itself for the next one until a result has
			// IsFinished set.
			_baseRound.AddRound((SubRound)_rounds.CurrentItem);

			var result = await _rounds.CurrentItem.WaitForResult(Processor);

			var newDto = (MiniGame21Dto)result;
			_baseRound.ChangeTotalWinText(newDto.TotalWin);

			_rounds.MoveNext();

			// Builds the next round's scene only when another round exists and play continues, so
			// it loads during the pause that follows.
			if (_rounds.CurrentIndex < _rounds.Count && !newDto.IsFinished)
			{
				await Engine.BuildSceneAsync(() => _rounds.CurrentItem);
			}

			await _baseRound.WaitForNextRound(DelayBetweenRounds);

			if (newDto.IsFinished)
			{
				await FinishPopup(newDto.WinType);
			}
			else
			{
				// The finished round is detached and disposed only after the pause, then the
				// background moves from its index to the new one.
				_baseRound.RemoveRound((SubRound)_rounds.PreviousItem);
				_rounds.PreviousItem.Dispose();

				_baseRound.ChangeInstructionScreen(_rounds.CurrentIndex);
				await _baseRound.MoveBackgroundToNextRound(_rounds.PreviousIndex, _rounds.CurrentIndex);

				await DoRound();
			}
		}

		/// <summary>
		/// Shows the saved round from the restore data instead of waiting for a new result, then
		/// continues with DoRound.
		/// </summary>
		private async Task DoResotreRound(Restore21Dto dto)
		{
			var newDto = dto;
			_baseRound.AddRound((SubRound)_rounds.CurrentItem);

			_baseRound.OnRestore(dto);
			await _rounds.CurrentItem.OnRestore(dto);

			_baseRound.ChangeTotalWinText(newDto.TotalWin);

			_rounds.MoveNext();

			if (_rounds.CurrentIndex < _rounds.Count && !newDto.IsFinished)
			{
				await Engine.BuildSceneAsync(() => _rounds.CurrentItem);
			}

			await _baseRound.WaitForNextRound(DelayBetweenRounds);

			if (newDto.IsFinished)
			{
				// The saved BonusFinishType is cast to the win type the finish popup takes.
				await FinishPopup((Common.Popups.WinType)newDto.BonusFinishType);
			}
			else
			{
				_baseRound.RemoveRound((SubRound)_rounds.PreviousItem);
				_rounds.PreviousItem.Dispose();

				_baseRound.ChangeInstructionScreen(_rounds.CurrentIndex);
				await _baseRound.MoveBackgroundToNextRound(_rounds.PreviousIndex, _rounds.CurrentIndex);

				await DoRound();
			}
		}

		private string GetSubRoundPathByIndex(int roundIndex)
		{
			return string.Format("bonus/round{0}/scene.object", roundIndex);
		}

		private string GetSubRoundName(int roundIndex)
		{
			return string.Format("round{0}", roundIndex);
		}

		private async Task FinishPopup(Common.Popups.WinType winType)
		{
			_baseRound.TurnOffBackgroundMusic();

			// The finish popup and its result are skipped when a replay is available, but the
			// background is disposed in both cases.
			var isReplayAvailable = await IsReplayAvailable();

			if (!isReplayAvailable)
			{
				var popup =
					await Engine.BuildSceneAsync(
						() =>
							new Common.Popups.FinishPopupBase(GetFormula(), GetTotalWin(),
								new[] { "total_win_small", "total_win_big" },
								new[] { "formula_text_small", "formula_text_big" }, winType, "back_to_game", "share"));

				try
				{
					Engine.AddAsPopup(popup.Scene, true, true, 0.5f);
					var finishResult = await popup.WaitForResult();

					// The popup's answer becomes the mini game's overall result.
					ResultSource.SetResult(new NewMinigameEngine.Core.Result(finishResult));

				}
				finally
				{
					popup?.Dispose();
				}
			}

			DisposeRound(_baseRound);
		}

		private void DisposeRound(NewMinigameEngine.Core.SceneBase round)
		{
			if (round != null)
			{
				round.Dispose();
				round = null;
			}
		}
		#endregion
	}
}
