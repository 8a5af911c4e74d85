/*
 * Runs a two-stage pick game: a single pick in round 0 chooses one option whose value in the icons
 * list becomes the fail count, and the game then moves to round selection+1, where up to 30 picks
 * are allowed. Later picks are each recorded in a shared pressed list and reported as a win or a
 * loss, with each loss advancing a fail counter that feeds event names. When the game state
 * becomes closed, the unpicked items are revealed and a finish message follows. Restore rebuilds
 * the same state from a saved response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames
{
	internal class MiniGame300 : MiniGameBase
	{
		/// <summary>
		/// Used both as the capacity of the pressed list and as the pick count of the second stage.
		/// </summary>
		private static int _maxPicks = 30;
		private int _failsCount;
		/// <summary>
		/// Counts losing picks so far; a restore sets it from the number of zero values.
		/// </summary>
		private int _failsPicks;
		private readonly List<int> _pressedButtons = new List<int>(_maxPicks);
		/// <summary>
		/// Set to selection+1 and reported as "Door" in the finish message.
		/// </summary>
		private int _currentRoundIndex;
		protected override void InitializeStartMessage(IRoundMessage initMessage, CommonResponse bonusMessage)
		{
            // The opening round allows exactly one pick, the choice of option.
            initMessage.Picks = 1;
			base.InitializeStartMessage(initMessage, bonusMessage);
		}

		protected override INextRoundMessage CreateRestoreMessages(CommonResponse bonusMessage)
		{
			var selectionIndex = bonusMessage.userSelection;
			var allValues = bonusMessage.additionalValues["FAILS"] as IList<object>;
			// No saved values means no second-stage pick was made yet, so only the first-round
			// messages are replayed.
			if (bonusMessage.values == null || !bonusMessage.values.Any())
			{
				RestoreMessages.AddRange(GetWinFirstRoundMessage(selectionIndex, allValues.Select(Convert.ToInt32).ToList()));
                var initMessage = new RoundMessage();
                InitializeStartMessage(initMessage, bonusMessage);
                return new NextRoundMessage(0, initMessage);
			}

			var endGameMessage = new RoundMessage { Result = MessageResult.Restore };
			// The fail count comes from the FAILS entry at the saved selection, matching what the
			// first round would have set.
			_failsCount = Convert.ToInt32(allValues[selectionIndex]);
			_failsPicks = bonusMessage.values.Where(p => p == 0).Count();
			_pressedButtons.AddRange(bonusMessage.icons);
			endGameMessage.Picks = _maxPicks;
			endGameMessage.SetValue("SelectedItemIdList", bonusMessage.icons.Select(p => string.Format("item_{0}", p)).ToList());
			endGameMessage.SetValue("SelectedItemTextList", bonusMessage.values);
			endGameMessage.SetValue("ItemEventIdList", bonusMessage.values.Select(p => p > 0 ? "win_end" : "lose_end").ToList());
		    RestoreMessages.Add(endGameMessage);
		    return GetStartRoundMessage(selectionIndex, (int) bonusMessage.amount);
		}

		protected override IEnumerable<IMessageCore> ConvertResponceToMessage(CommonResponse response, int localSelection)
		{
			if (MiniGameEngine.CurrentRoundIndex == 0)
			{
				// NOTE: показ других дверей
				foreach (var msg in GetWinFirstRoundMessage(localSelection, response.icons.ToList()))
					yield return msg;
			}
			else
			{
				_pressedButtons.Add(localSelection);
				// A positive level amount counts as a win; zero or less counts as a loss.
				yield return response.levelAmount > 0 ? GetWinMessage(response, localSelection) : GetLoseMessage(response, localSelection);
			}
			// Checked after the pick message so the reveal and finish come last.
			if (GameState == BonusState.Closed)
			{
                yield return CreateEndGameMessage(response);
                yield return new RoundMessage { Result = MessageResult.Finish};
			}
		}

		private IMessageCore GetWinMessage(CommonResponse response, int localSelection)
		{
			var msg = new RoundMessage
			          	{
			          		Result = MessageResult.Win,
			          		SelectedValue = localSelection,
			          		SelectionArgs = GetSelectionArgs(localSelection)
			          	};
			// This replaces the index set above, so a win carries the level amount.
			msg.SelectedValue = (int) response.levelAmount;
			msg.TotalWin = (int) response.amount;
			return msg;
		}

		private IMessageCore GetLoseMessage(CommonResponse response, int localSelection)
		{
			var msg = new RoundMessage
			          	{
			          		Result = MessageResult.Lose,
			          		SelectedValue = localSelection,
			          		SelectionArgs = GetSelectionArgs(localSelection)
			          	};
			msg.SetValue("Fails", _failsPicks);
			// Pre-increment: with _failsCount 3 and no earlier losses, "Fails" is 0, the event is
			// "fails_3_1", and the counter becomes 1.
			msg.SetValue("FailsEvent", string.Format("fails_{0}_{1}", _failsCount, ++_failsPicks));
			return msg;
		}

		private IEnumerable<IMessageCore> GetWinFirstRoundMessage(int localSelection, IList<int> icons)
		{
			var msg = new RoundMessage
			          	{
			          		Result = MessageResult.Win,
			          		SelectedValue = localSelection,
			          		SelectionArgs = GetSelectionArgs(localSelection),
							AllValues = icons.Cast<object>()
			          	};
			_failsCount = icons[localSelection];
			yield return msg;
			// Called lazily, so _failsCount is set before the start message reads it.
			yield return GetStartRoundMessage(localSelection, 0);
		}

		private INextRoundMessage GetStartRoundMessage(int localSelection, int totalWin)
		{
			// Selection 0 leads to round 1, so round 0 stays reserved for the choosing round.
			_currentRoundIndex = localSelection + 1;
			var msg = new RoundMessage { Picks = _maxPicks };
			msg.SetValue("FailsCount", _failsCount);
			// With 3 fails and no losing picks the event is "fails_3"; after two losses it is
			// "fails_3_2".
			msg.SetValue("FailsEvent", _failsPicks == 0 ? string.Format("fails_{0}", _failsCount) : string.Format("fails_{0}_{1}", _failsCount, _failsPicks));
			msg.TotalWin = totalWin;
			return new NextRoundMessage(_currentRoundIndex, msg);
		}

		public IMessageCore CreateEndGameMessage(CommonResponse bonusMessage)
		{
			var msg = new RoundMessage(MessageResult.ShowAll);
			var allPlayedDoors = new Dictionary<int, int>();
			for (var i = 0; i < bonusMessage.icons.Length; i++)
			{
				// Only unpressed indices are revealed, using "dim_" events rather than the "_end"
				// events that mark picked items on restore.
				if (!_pressedButtons.Contains(i))
				{
					allPlayedDoors.Add(i, bonusMessage.icons[i]);
				}
			}
			msg.SetValue("SelectedItemIdList", allPlayedDoors.Keys.Select(p => string.Format("item_{0}", p)).ToList());
			msg.SetValue("SelectedItemTextList", allPlayedDoors.Values);
			msg.SetValue("ItemEventIdList", allPlayedDoors.Values.Select(p => p > 0 ? "dim_win" : "dim_lose").ToList());
			return msg;
		}

		protected override IRoundMessage GetFinishMessage(CommonResponse response)
		{
			var msg = base.GetFinishMessage(response);
			msg.SetValue("Door", _currentRoundIndex);
			return msg;
		}

		protected override void OnUserSelection(object sender, SelectionEventArgs e)
		{
			// Repeated presses of an already picked item are ignored.
			if (!_pressedButtons.Contains(e.Index))
				base.OnUserSelection(sender, e);
		}
	}
}
