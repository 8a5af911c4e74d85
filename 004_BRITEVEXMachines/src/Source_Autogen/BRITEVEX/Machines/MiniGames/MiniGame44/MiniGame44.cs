/*
 * Turns server responses into client messages for a two-phase pick game. In round 0 the player's
 * pick reveals how many fails are allowed. In the main round each pick either climbs a ladder of
 * win values or adds a fail. The counters `_winCount`, `_failsCount` and `_failsTotal` and the
 * list of picked indices carry state between calls, so `InitTempleRushData` must run first,
 * through `InitializeStartMessage` or `CreateRestoreMessages`. Restore rebuilds that state from
 * `bonus_step_history`, where entry 0 is the round-0 pick and later entries are main-round picks.
 * Once `GameState` is `Closed`, final messages end the sequence.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using SF.Client.Core.MainWallet;
using SF.Games.Machines.Paytable;
using BRITEVEX.Machines.MiniGames.Helpers;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.MiniGames.Infra.Data;
using BRITEVEX.Machines.MiniGames.Infra.Model;
using BRITEVEX.Machines.MiniGames.Infra.Model.TemplRush;
using BRITEVEX.Machines.MiniGames.Parameters;
using SM.MachinesContent.Api.MiniGames;
using BRITEVEX.Shared.API.Model.GameNRE;
using BRITEVEX.Shared.GameIntegration;
using BRITEVEX.Shared.Infra.EventService;
using BRITEVEX.Shared.Machines.Paytable;

namespace BRITEVEX.Machines.MiniGames {
	internal class MiniGame44 : MiniGameBase {
		/// <summary>
		/// The string constants are the message value keys the client reads. `Item` prefixes item
		/// ids, so index 3 becomes "item_3".
		/// </summary>
		private const string FailId = "FailId";
		private const string CurrentRowIndex = "CurrentRowIndex";
		private const string CurrentRowValue = "CurrentRowValue";
		private const string CurrentStepIndex = "CurrentStepIndex";
		private const string Item = "item_";
		/// <summary>
		/// End music starts once wins reach the ladder length minus this. With 10 ladder values
		/// that is after the 7th win.
		/// </summary>
		private const int StepsToFinish = 3;
        private const int PICK_COUNT = 15;
        /// <summary>
        /// Also serves as the current ladder row index.
        /// </summary>
        private int _winCount;
		private int[] _winValuesArray;
		/// <summary>
		/// The number of fails allowed, taken from the icon value at the round-0 pick.
		/// </summary>
		private int _failsTotal;
		private int _failsCount;
		/// <summary>
		/// Main-round picks, kept so that `PrepareUnselectedItemsData` can leave them out.
		/// </summary>
		private List<int> _userSelectedItems;
		private List<string> _notSelectedWinItems;
		private List<string> _notSelectedLoseItems;
		private List<string> _alreadySelectedWinItems;
		private List<string> _alreadySelectedLoseItems;
		/// <summary>
		/// The fail ordinal of each losing pick replayed on restore: 0 for the first, 1 for the
		/// second.
		/// </summary>
		private List<int> _skullListToAnim;

		/// <summary>
		/// Resets the counters and stores the ladder before the base class sees the message. Round
		/// 0 allows a single pick.
		/// </summary>
		protected override void InitializeStartMessage(IRoundMessage initMessage, CommonResponse bonusMessage) {
			InitTempleRushData(bonusMessage);
			initMessage.Picks = 1;
			base.InitializeStartMessage(initMessage, bonusMessage);
		}

		/// <summary>
		/// This is an iterator, so counters only change as the caller enumerates the result.
		/// </summary>
		protected override IEnumerable<IMessageCore> ConvertResponceToMessage(CommonResponse bonusMessage, int localSelection) {
			// Round 0: with icons [2,3,1] and pick 1, three fails are allowed.
			if (MiniGameEngine.CurrentRoundIndex == 0) {
				_failsTotal = bonusMessage.icons[localSelection];
				yield return GetWinFirstRoundMessage(localSelection, bonusMessage.icons);
				yield return GetStartMainRoundMessage(1);
			} else {
				// A positive level amount means this pick was a win.
				var levelAmount = (int)bonusMessage.levelAmount;

				// The pick is recorded before classification so the unpicked lists built below
				// leave it out.
				_userSelectedItems.Add(localSelection);
				if (levelAmount > 0) {
					_winCount++;
					yield return GetWinRoundMessage(localSelection);
					if (_winCount == _winValuesArray.Length - StepsToFinish) {
						yield return GetStartEndMusicRoundMessage();
					}
				} else {
					_failsCount++;
					// The remaining items are listed only on the last allowed fail. Earlier lose
					// messages carry empty lists.
					if (_failsCount == _failsTotal) {
						PrepareUnselectedItemsData(bonusMessage.icons);
					}
					
					yield return GetLoseRoundMessage(localSelection);
				}
			}
			// This is checked after the round message so the final messages come last. The big-win
			// message, when present, comes before `GameOver`.
			if (GameState == BonusState.Closed) {
				if (IsBigWin(bonusMessage)) {
					yield return GetMainRoundFinalMessage(localSelection, MessageResult.WinBigGame);
				}
				yield return GetMainRoundFinalMessage(localSelection, MessageResult.GameOver);
			}
		}

		protected override INextRoundMessage CreateRestoreMessages(CommonResponse bonusMessage) {
			InitTempleRushData(bonusMessage);
			// Entry 0 holds the round-0 pick. If its icons are null, `_failsTotal` keeps its
			// previous value.
			var played = bonusMessage.bonus_step_history[0].userSelection;
			if (bonusMessage.bonus_step_history[0].icons != null) {
				_failsTotal = bonusMessage.bonus_step_history[0].icons[played];
			}

			// Only round 0 was played. The round-0 replay is queued, then round 0 restarts;
			// calling `InitializeStartMessage` again resets the counters.
			if (bonusMessage.bonus_step_history.Length == 1) {
				if (bonusMessage.bonus_step_history[0].icons != null) {
					var initMessages = new RoundMessage();
					initMessages.Result = MessageResult.Init;
					RestoreMessages.Add(initMessages);
					var winFirstRound = GetWinFirstRoundMessage(played, bonusMessage.bonus_step_history[0].icons);
					RestoreMessages.Add(winFirstRound);

					var startMainRound = GetStartMainRoundMessage(1);
					RestoreMessages.Add(startMainRound);
				}
				var resetToRound0Message = new RoundMessage();
				InitializeStartMessage(resetToRound0Message, bonusMessage);
				return new NextRoundMessage(0, resetToRound0Message);
			}
			// Main-round picks exist, so they are replayed into state and play resumes at round 1.
			PrepareRestoreRoundData(bonusMessage);
			RestoreMessages.Add(GetRestoreRoundMessage());
			return GetStartMainRoundMessage(1);
		}

		/// <summary>
		/// Each entry from index 1 on is one main-round pick, and a positive first icon marks it as
		/// a win. `_skullListToAnim` gets the fail count before the increment.
		/// </summary>
		private void PrepareRestoreRoundData(CommonResponse bonusMessage) {
			var temppleRushMessages = bonusMessage.bonus_step_history;

			_alreadySelectedWinItems = new List<string>();
			_alreadySelectedLoseItems = new List<string>();
			_skullListToAnim = new List<int>();
			for (var i = 1; i < temppleRushMessages.Length; i++) {
				var selectedIndex = temppleRushMessages[i].userSelection;
				_userSelectedItems.Add(selectedIndex);
				if (temppleRushMessages[i].icons[0] > 0) {
					_alreadySelectedWinItems.Add(Item + selectedIndex);
					_winCount++;
				} else {
					_alreadySelectedLoseItems.Add(Item + selectedIndex);
					_skullListToAnim.Add(_failsCount);
					_failsCount++;
				}
			}
		}

		/// <summary>
		/// An existing selection list is kept, not cleared.
		/// </summary>
		private void InitTempleRushData(CommonResponse bonusMessage) {
			_winCount = 0;
			_failsCount = 0;
			_winValuesArray = bonusMessage.values;
			if (_userSelectedItems == null) {
				_userSelectedItems = new List<int>();
			}
		}

		private RoundMessage GetWinFirstRoundMessage(int localSelection, int[] failsCountList) {			
			var roundMessage = GetBaseRoundMessage(localSelection);
			roundMessage.Result = MessageResult.Continue;
			// Sends every icon value so the client can show the fail count behind each choice.
			roundMessage.AllValues = failsCountList.Cast<object>();
			return roundMessage;
		}

		/// <summary>
		/// Ladder rows are named row_0 to row_{n-1}. The step index is 1-based and the row index
		/// 0-based, so with `_winCount` at 2 this sends step 3, row 2 and `values[2]`.
		/// </summary>
		private NextRoundMessage GetStartMainRoundMessage(int roundIndex) {
			var messageData = new RoundMessage {
                Result = MessageResult.StartRound,
			    Picks = PICK_COUNT
			};
			messageData.SetValue("FailsCount", _failsTotal);

			var stairsListItem = new string[_winValuesArray.Length];
			for (var i = 0; i < _winValuesArray.Length; i++) {
				stairsListItem[i] = "row_" + i;
			}
			messageData.SetValue("StairsListItems", stairsListItem);
			messageData.SetValue("StairsListValues", _winValuesArray);
			messageData.SetValue(CurrentStepIndex, _winCount + 1);
			messageData.SetValue(CurrentRowIndex, _winCount);
			messageData.SetValue(CurrentRowValue, _winValuesArray[_winCount]);
			return new NextRoundMessage(roundIndex, messageData);
		}

		private RoundMessage GetMainRoundFinalMessage(int localSelection, MessageResult type) {
			var roundMessage = GetBaseRoundMessage(localSelection);
			roundMessage.Result = type;
			return roundMessage;
		}

		/// <summary>
		/// Shared by every pick message: the selection and its args.
		/// </summary>
		private RoundMessage GetBaseRoundMessage(int localSelection) {
			return new RoundMessage {
				SelectedValue = localSelection,
				SelectionArgs = GetSelectionArgs(localSelection)
			};
		}

		/// <summary>
		/// Called after `_winCount` is incremented. After the first win it reports row 1 and
		/// `values[1]`.
		/// </summary>
		private RoundMessage GetWinRoundMessage(int localSelection) {
			var roundMessage = GetBaseRoundMessage(localSelection);
			roundMessage.Result = MessageResult.Continue;
			roundMessage.SetValue(CurrentStepIndex, _winCount + 1);
			roundMessage.SetValue(CurrentRowIndex, _winCount);
			roundMessage.SetValue(CurrentRowValue, _winValuesArray[_winCount]);
			return roundMessage;
		}

		private RoundMessage GetLoseRoundMessage(int localSelection) {
			var roundMessage = GetBaseRoundMessage(localSelection);
			roundMessage.Result = MessageResult.Fail;
			// `_failsCount` has already been incremented, so this is the 0-based id of this fail.
			roundMessage.SetValue(FailId, _failsCount - 1);
			// The null guards make sure the client gets empty lists before the last fail.
			if (_notSelectedWinItems == null) {
				_notSelectedWinItems = new List<string>();
			}
			if (_notSelectedLoseItems == null) {
				_notSelectedLoseItems = new List<string>();
			}
			roundMessage.SetValue("NotSelectedWinItemIds", _notSelectedWinItems);
			roundMessage.SetValue("NotSelectedLoseItemIds", _notSelectedLoseItems);

			return roundMessage;
		}

		private RoundMessage GetStartEndMusicRoundMessage() {
			var roundMessage = new RoundMessage {
				Result = MessageResult.StartEndMusic
			};
			return roundMessage;
		}

		private RoundMessage GetRestoreRoundMessage() {
		    var messageData = new RoundMessage {
				Result = MessageResult.RestoreGameMessage
			};
			// Missing lists are sent as empty ones. `FailId` here carries the list of fail
			// ordinals rather than a single id.
			if (_alreadySelectedWinItems == null) {
				_alreadySelectedWinItems = new List<string>(0);
			}
			if (_alreadySelectedLoseItems == null) {
				_alreadySelectedLoseItems = new List<string>(0);
			}
			messageData.SetValue("AlreadySelectedWinItems", _alreadySelectedWinItems);
			messageData.SetValue("AlreadySelectedLoseItems", _alreadySelectedLoseItems);
			messageData.SetValue(FailId, _skullListToAnim);
		    return messageData;
		}

		/// <summary>
		/// A big win means the payout, truncated to int, equals the top ladder value.
		/// </summary>
		private bool IsBigWin(CommonResponse response) {
			return _winValuesArray[_winValuesArray.Length - 1] == (int)response.amount;
		}

		private void PrepareUnselectedItemsData(int[] iconsValues) {
			_notSelectedWinItems = new List<string>();
			_notSelectedLoseItems = new List<string>();

			// Splits every unpicked index by the sign of its icon value.
			for (var i = 0; i < iconsValues.Length; i++) {
				if (!_userSelectedItems.Contains(i)) {
					if (iconsValues[i] > 0) {
						_notSelectedWinItems.Add(Item + i);
					} else {
						_notSelectedLoseItems.Add(Item + i);
					}
				}
			}
		}

		protected override IRoundMessage GetFinishMessage(CommonResponse response) {
		    IRoundMessage messageData = base.GetFinishMessage(response);
		    // Uses the same top-of-ladder rule as the big-win message.
		    messageData.SetValue("WinType", IsBigWin(response) ? "big_win" : "small_win");
            return messageData;
		}
	}
}
