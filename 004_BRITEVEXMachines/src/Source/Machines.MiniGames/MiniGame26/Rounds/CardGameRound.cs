/*
 * Runs a card bonus round. Each round draws a random king card, deals five face-down cards, lets
 * the player pick one, sends the pick to the processor and animates the returned faces and win or
 * loss. A win advances through four prize levels, indices 0 to 3. WaitForResult loops these rounds
 * until a turn pays nothing or the last level is passed, then returns the round index. OnRestore
 * replays one saved turn and sets _currentRoundIndex so a later WaitForResult carries on from the
 * next level. OnInitialize must run first because every other method uses the nodes it resolves.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;
using BRITEVEX.Machines.MiniGames.Infra;
using System;
using ReelsEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame26.Rounds
{
	public class CardGameRound : SceneBase
	{
		protected override string ScenePath => "bonus/round/scene.object";

		#region random

		private readonly Random _random = new Random();
		/// <summary>
		/// Prize level now being played. It indexes _maps, so it must stay in 0..3 while a round is
		/// dealt.
		/// </summary>
		private int _currentRoundIndex;

		#endregion

		#region constants

		private const int CardSuitsCount = 4;
		/// <summary>
		/// Ranks per suit, so card index = suit * 13 + rank.
		/// </summary>
		private const int CardRankOffset = 13;

		private const int DelayBetweenCardAnimation = 1000;
		private const int DelayBetweenRounds = 2000;
		private const int DelayBetweenKingsAnimation = 2000;

		#endregion

		#region drawables

		private SelectionItem[] _cards;

		private SceneObject _backgroundSound;
		private SceneObject _totalWinText;
		private SceneObject[] _maps;
		private SceneObject _panelText;
		private SceneObject _winPopup;
		private SceneObject[] _cardfronts;
		private SceneObject _kingPanel;
		private SceneObject _kingCard;
		private SceneObject _roll;

		private SceneObject _cardSound;
		private SceneObject _dealSound;

		#endregion

		protected override void OnInitialize()
		{
			_cards = PatternNodeSelector.Select<AbstractButton>(Scene, "kard_{0}", 5).Select(b => new SelectionItem(b)).ToArray();
			_maps = PatternNodeSelector.Select<SceneObject>(Scene, "map_{0}", 4).ToArray();

			_panelText = Scene.ById("ui_txt");
			_winPopup = Scene.ById("win_popup");
			_kingPanel = Scene.ById("king_panel");
			_kingCard = Scene.ById("cards_king").ById("card_states");
			_roll = Scene.ById("svitok");

			_cardfronts = PatternNodeSelector.Select<RenderTargetSceneObject>(Scene, "card_{0}", 5).Select(i => i.ById("card_states")).ToArray();

			_totalWinText = Scene.ById("bonus_win_txt");

			_backgroundSound = Scene.ById("bg_music");
			_cardSound = Scene.ById("card_sound");
			_dealSound = Scene.ById("item_sounds");
		}

		protected override void Init()
		{
			TurnOffBackgroundMusic();
			_kingPanel.ToState("no_king");
			_totalWinText.ChangeText(0);
		}

		public async Task OnRestore(RestoreDto dto)
		{
			// Shows the total without this turn's level amount first, so the counter can jump to
			// dto.TotalWin only after the reveal has played.
			_totalWinText.ChangeText(dto.TotalWin - dto.LevelAmount);

			// Восстановление рисовки фонов призовых уровней
			if (dto.RestoredRoundIndex > 0)
				Enumerable.Range(0, dto.RestoredRoundIndex).Select(i => _maps[i]).ToState("win_restore");

			var kingCardIndex = GetKingCard();
			await StartDealCardAnimation(dto.RestoredRoundIndex, kingCardIndex);
			await StartTurnCardAnimation(dto, dto.SelectedIndex, dto.RestoredRoundIndex, kingCardIndex);
			_totalWinText.ChangeText(dto.TotalWin);

			await ActionHelpers.WaitAsync(Scene, DelayBetweenRounds);

			_winPopup.ToState("default");
			// The restored turn is treated as done, so play resumes at the following level.
			_currentRoundIndex = dto.RestoredRoundIndex + 1;
		}

		public async Task<int> WaitForResult(Processor processor)
		{
			var selection = new Selection(_cards.Select(b => b.Item));
			var converter = new TurnConverter();

			// Игровой раунд
			while (true)
			{
				var kingCardIndex = GetKingCard();
				await StartDealCardAnimation(_currentRoundIndex, kingCardIndex);

				// Cards are touchable only while a pick is awaited, so taps during animations
				// cannot reach the selection.
				SetTouchable(_cards.Select(c => c.Item), true);
				_cards.Select(c => c.Item).ToState("up");

				var selectionResult = await selection.SelectionResult();

				SetTouchable(_cards.Select(c => c.Item), false);

				var turnDto = await processor.Process<TurnDto>(selectionResult, converter);

				// Если проигрались - пишем результат анимации и кончаем раунд
				var turnIndex = turnDto.SelectedIndex;

				await StartTurnCardAnimation(turnDto, turnIndex, _currentRoundIndex, kingCardIndex);

				_totalWinText.ChangeText(turnDto.TotalWin);

				await ActionHelpers.WaitAsync(Scene, DelayBetweenRounds);

				_winPopup.ToState("default");

				if (turnDto.LevelAmount > 0)
					_currentRoundIndex++;

				// Если ничего не выиграл или кончились призовые уровни - кончаем бонусную игру, если выиграл - продолжаем
				if (turnDto.LevelAmount <= 0 || _currentRoundIndex > 3)
					break;
			}

			await Finish(_currentRoundIndex > 3);

			// На приз уровне сколько выиграли спрашиваем
			return _currentRoundIndex;
		}

		private async Task StartTurnCardAnimation(DtoBase turnDto, int selectedIndex, int roundIndex, int kingCardIndex)
		{
			SceneObject[] notSelectedCards;
			var selectedCard = _cards[selectedIndex];
			{
				// The other four cards keep their original order, which pairs them with the states
				// built two lines below.
				notSelectedCards = _cards.Where(f => !ReferenceEquals(f.Item, selectedCard.Item)).Select(c => c.Item).ToArray();

				_cards.Select(c => c.Item).ChangeText(turnDto.Icons);

				// Each icon value becomes a concrete card face ranked against the king.
				_cardfronts.ToState(GetKeptCards(kingCardIndex, turnDto.Icons).Select(c => FastString.Make($"card_{c}")));
				// Skips the picked card's icon so that the remaining values line up with
				// notSelectedCards.
				var states = turnDto.Icons.Where((v, i) => i != selectedIndex).Select(v => FastString.Make(v > 0 ? "win_dim" : "lose_dim"));
				if (turnDto.LevelAmount > 0)
					await StartWinDealAnimation(roundIndex, selectedCard, notSelectedCards, states);
				else
					await StartLoseDealAnimation(selectedCard, notSelectedCards, states);
			}
		}

		#region animations

		private async Task StartWinDealAnimation(int roundIndex, SelectionItem selectedCard, IEnumerable<SceneObject> notSelectedCards, IEnumerable<FastString> states)
		{
			_cardSound.ToState("play");
			_dealSound.ToState("win");

			await selectedCard.ChangeStateAsync("win");

			_winPopup.ToState("win");

			await ActionHelpers.WaitAsync(Scene, DelayBetweenCardAnimation);

			_cardSound.ToState("play");
			await notSelectedCards.ToStateAsync(states);

			await ActionHelpers.WaitAsync(Scene, DelayBetweenKingsAnimation);
			_winPopup.ToState("default");

			await _kingPanel.ToStateAsync("out");
			_kingPanel.ToState("no_king");

			// Flies the scroll from the king panel to this level's map, for as long as the
			// scroll's own "anim" state lasts.
			ActionHelpers.Move(_roll, _maps[roundIndex], (int)_roll.FindStateDuration("anim"), _kingPanel);
			await _roll.ToStateAsync("anim");
			_roll.ToState("default");

			await _maps[roundIndex].ToStateAsync("win");
		}

		private async Task StartLoseDealAnimation(SelectionItem selectedCard, IEnumerable<SceneObject> notSelectedCards, IEnumerable<FastString> states)
		{
			_cardSound.ToState("play");
			_dealSound.ToState("lose");
			await selectedCard.ChangeStateAsync("lose");

			await ActionHelpers.WaitAsync(Scene, DelayBetweenCardAnimation);

			_cardSound.ToState("play");
			_winPopup.ToState("lose");
			await notSelectedCards.ToStateAsync(states);
		}

		private async Task StartDealCardAnimation(int roundIndex, int kingKardIndex)
		{
			_cards.Select(c => c.Item).ToState("dim");

			SwitchBackgroundMusic(roundIndex);

			_panelText.ToState($"round_{roundIndex}");
			_maps[roundIndex].ToState("select");

			_kingPanel.ById("kings").ToState($"king_{roundIndex}");
			_kingCard.ToState("default");
			// The reset to "default" comes before the card face is set, so a new round does not
			// start from the previous face state.
			_kingCard.ToState($"card_{kingKardIndex}");
			_cardfronts.ToState("default");
			await _kingPanel.ToStateAsync("default");
		}

		#endregion

		#region utilities

		private int GetCardIndex(int suitIndex, int rankIndex)
		{
			return CardRankOffset * suitIndex + rankIndex;
		}

		private int GetKingCard()
		{
			// Suit is 0..3 and rank is 5..10. For example, suit 2 and rank 7 give index 33.
			return GetCardIndex(_random.Next(CardSuitsCount), _random.Next(5, 11));
		}

		/// <summary>
		/// A zero value gets a random card ranked below the king. Any other value gets one ranked
		/// above. For king 33 (rank 7), zero values draw ranks 0..6 and others draw 8..12.
		/// </summary>
		private IEnumerable<int> GetKeptCards(int kingCardIndex, IEnumerable<int> values)
		{
			var result = new List<int>(5);

			var kingCardRank = kingCardIndex % CardRankOffset;
			foreach (var value in values)
			{
				int candidate;
				// Redraws until the card is not already in the list. With the king's rank between
				// 5 and 10, each side of it holds at least eight distinct cards, so five unique
				// cards can always be found.
				do
				{
					var suitIndex = _random.Next(CardSuitsCount);
					var rankIndex = value == 0 ? _random.Next(kingCardRank) : _random.Next(kingCardRank + 1, CardRankOffset);
					candidate = GetCardIndex(suitIndex, rankIndex);
				} while (result.Contains(candidate));

				result.Add(candidate);
            }
            return result;
		}

		/// <summary>
		/// isBigWin is true only after the fourth level is won. In that case the music is stopped
		/// and the trumpets are played instead of a plain two-second pause.
		/// </summary>
		private async Task Finish(bool isBigWin)
		{
			if (isBigWin)
			{
				TurnOffBackgroundMusic();
				await Scene.ById("trumpets").ToStateAsync("anim");
				Scene.ById("trumpets").ToState("default");
			}
			else
				await ActionHelpers.WaitAsync(Scene, 2000);
		}

		#region sound

		public void SwitchBackgroundMusic(int roundIndex)
		{
			// Each level has its own background music state, so music switches on every deal.
			_backgroundSound.ToState($"king_{roundIndex}");
		}

		public void TurnOffBackgroundMusic()
		{
			_backgroundSound.ToState("stop");
		}

		public void TurnOnBackgroundMusic()
		{
			SwitchBackgroundMusic(0);
		}
		#endregion

		private void SetTouchable(IEnumerable<SceneObject> items, bool isTouchable)
		{
			foreach (var i in items)
				i.IsTouchable = isTouchable;
		}
		#endregion
	}
}
