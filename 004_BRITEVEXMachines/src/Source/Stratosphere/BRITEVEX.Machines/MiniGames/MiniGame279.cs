/*
 * Runs a staged pick bonus in which rounds 1 and 2 always advance, round 3 is a door pick that
 * advances only on a win, and any later round is the treasure round with up to three picks. Each
 * server response goes to a per-round iterator, chosen by the current round index, that yields the
 * reveal, result and next-round messages in the order the engine plays them. Restoring a treasure
 * round rebuilds its collected multipliers from the RESTORE_CHOISES list. When a round loads, the
 * two side columns are pushed to the screen edges, and the finish message is tagged win or lose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Scene;
using MinigameEngine;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames
{
	internal class MiniGame279 : MiniGameBase
	{
		/// <summary>
		/// Multipliers grow in steps of this value: the n-th collected multiplier is n × 2, so
		/// successive picks give 2, 4, 6.
		/// </summary>
		private const int DefaultMultiplier = 2;
		private const int CavernRoundId = 1;
		private const int WoodDoorRoundId = 2;
		private const int GoldenDoorRoundId = 3;
		/// <summary>
		/// Picks granted on entering the treasure round; on restore the picks already made are
		/// subtracted from it.
		/// </summary>
		private const int MaxTreasureRoundPicks = 3;

		private const string LeftColumnName = "column_l";
		private const string RightColumnName = "column_r";

		private const string MultiplierKey = "Multiplier";
		private const string SelectedIdsKey = "SelectedIds";
		private const string MultiplierIdsKey = "MultiplierIds";
		private const string NextRoundIdKey = "NextRoundId";
		private const string StatesKey = "States";
		private const string WinStateKey = "WinState";

		private const string DoorDimWinState = "dim_win";
		private const string DoorDimLoseState = "dim_lose";
		private const string TreasureDimCoinsState = "dim_coins";
		private const string TreasureDimMultiplierState = "dim_multip";

		private const string WinState = "win";
		private const string LoseState = "lose";

		private readonly MachineScreenController _screenController;

		/// <summary>
		/// Handler shape returned by GetMessageEnumeratorForRound; each turns one response into
		/// that round's ordered message sequence.
		/// </summary>
		private delegate IEnumerable<IMessageCore> ResponseEnumerator(BRITEVEX.Shared.API.Model.GameNRE.CommonResponse bonusMessage);

		public MiniGame279(MachineScreenController screenController)
		{
			_screenController = screenController;
		}

		protected override void OnRoundLoaded(object sender, EventArgs e)
		{
			base.OnRoundLoaded(sender, e);
			MoveColumns();
		}

		private void MoveColumns()
		{
			var curGameCoordSystem = _screenController.GetGameCoordinateSystem();
			var curPosition = MiniGameEngine.CurrentRound.Scene.Model.Position.X;
			// Half the screen width is converted into scene units by dividing by the scene's X
			// scale; with a width of 1280 and a scale of 2, each column sits 320 units left or
			// right of the scene's X position.
			var offset = curGameCoordSystem.Width * 0.5f / MiniGameEngine.CurrentRound.Scene.Model.Scale.X;

			var leftColumn = MiniGameEngine.CurrentRound.Scene.BFSearch<SceneObject>(LeftColumnName);
			// A round's scene may lack either column; only the ones found are moved, and their Y
			// is kept.
			if (leftColumn != null)
				leftColumn.Model.Position = new Vector2D(curPosition - offset, leftColumn.Model.Position.Y);

			var rightColumn = MiniGameEngine.CurrentRound.Scene.BFSearch<SceneObject>(RightColumnName);
			if (rightColumn != null)
				rightColumn.Model.Position = new Vector2D(curPosition + offset, rightColumn.Model.Position.Y);
		}

		protected override INextRoundMessage CreateRestoreMessages(BRITEVEX.Shared.API.Model.GameNRE.CommonResponse bonusMessage)
		{
			// The round to restore is one past the saved bonusLevel, so level 2 restores round 3.
			var roundId = bonusMessage.bonusLevel + 1;

			var nextRoundMessage = GetNextRoundMessage(roundId, bonusMessage);

			var restoredValues = this.ExtractAdditionalData(bonusMessage, "RESTORE_CHOISES").ToArray();
			// Only the round before LastRoundIndex has state to rebuild: its remaining picks are
			// three minus those already made, so two restored choices leave one pick.
			if (roundId == MiniGameEngine.LastRoundIndex - 1)
			{
				nextRoundMessage.RoundMessage.Picks = MaxTreasureRoundPicks - restoredValues.Length;
				if (restoredValues.Length > 0)
				{
					// Replays each collected multiplier on its item, then shows all of them at the
					// highest value; the move message is added only once a second multiplier
					// exists, matching the live rule that moves only multipliers above 2.
					RestoreMessages.AddRange(GenerateMoveMultipliersMessages(restoredValues));
					RestoreMessages.Add(GetShowAllMultipliersMessage(restoredValues));
					if(restoredValues.Length > 1)
						RestoreMessages.Add(GetMoveMultiplierMessage(restoredValues));
				}
			}			
			return nextRoundMessage;
		}

		private IEnumerable<BaseMessage> GenerateMoveMultipliersMessages(IList<int> restoredValues)
		{
			var restoreMessages = new List<BaseMessage>();
			// Index i starts at 1, so the i-th restored choice gets multiplier i × 2; choices [4,
			// 7] give 2 on item 4 and 4 on item 7.
			for (int i = 1; i <= restoredValues.Count; i++)
			{
				var message = new RoundMessage(MessageResult.ShowMultiplier);
				message.SetValue(MultiplierKey, i * DefaultMultiplier);
				message.SelectionArgs = GetSelectionArgs(restoredValues[i - 1]);
				restoreMessages.Add(message);
			}
			return restoreMessages;
		}

		private static RoundMessage GetShowAllMultipliersMessage(int[] restoredValues)
		{
			// For three restored choices this yields 2, 4, 6, and Max puts 6 in Multiplier.
			var multiplayerIds = Enumerable.Range(1, restoredValues.Length).Select(p => p * DefaultMultiplier);
			var message = new RoundMessage(MessageResult.ShowMultiplierForAll);
			message.SetValue(MultiplierKey, multiplayerIds.Max());
			message.SetValue(SelectedIdsKey, restoredValues);
			message.SetValue(MultiplierIdsKey, multiplayerIds);
			return message;
		}

		private RoundMessage GetMoveMultiplierMessage(IEnumerable<int> restoredValues)
		{
			return new RoundMessage
			{
				Result = MessageResult.MoveMultiplier,
				SelectionArgs = GetSelectionArgs(restoredValues.Last())
			};
		}

		protected override IEnumerable<IMessageCore> ConvertResponceToMessage(BRITEVEX.Shared.API.Model.GameNRE.CommonResponse bonusMessage, int localSelection)
		{
			// localSelection is not used; the chosen item comes from bonusMessage.userSelection.
			return GetMessageEnumeratorForRound(MiniGameEngine.CurrentRoundIndex)(bonusMessage);
		}

		private ResponseEnumerator GetMessageEnumeratorForRound(int roundIndex)
		{
			// Rounds 1 and 2 share one handler, round 3 gets the door handler, and every other
			// index falls through to the treasure handler.
			if (roundIndex == CavernRoundId || roundIndex == WoodDoorRoundId) return GetRoundWithoutLoseResult;
			if (roundIndex == GoldenDoorRoundId) return GetMinotaurRoundResult;
			
			return GetTreasureRoundResult;
		}

		private IEnumerable<BaseMessage> GetRoundWithoutLoseResult(BRITEVEX.Shared.API.Model.GameNRE.CommonResponse bonusMessage)
		{
			var message =
				new RoundMessage
				{
					SelectionArgs = GetSelectionArgs(bonusMessage.userSelection),
					SelectedValue = bonusMessage.icons[bonusMessage.userSelection],
					AllValues = bonusMessage.icons.Cast<object>(),
					TotalWin = (int)bonusMessage.amount
				};
			// These handlers are iterators, so CurrentRoundIndex is read when the engine
			// enumerates them; NextRoundId holds the current index and the following
			// NextRoundMessage targets the index after it.
			message.SetValue(NextRoundIdKey, MiniGameEngine.CurrentRoundIndex);
			yield return message;
			yield return GetNextRoundMessage(MiniGameEngine.CurrentRoundIndex + 1, bonusMessage);
		}

		private IEnumerable<BaseMessage> GetMinotaurRoundResult(BRITEVEX.Shared.API.Model.GameNRE.CommonResponse bonusMessage)
		{
			// A door wins when its icon value is positive.
			var isWin = bonusMessage.icons[bonusMessage.userSelection] > 0;
			yield return new RoundMessage
			{
				SelectionArgs = GetSelectionArgs(bonusMessage.userSelection),
				AllValues = bonusMessage.icons.Cast<object>()
			};
			var resultMessage = new RoundMessage
			{
				SelectionArgs = GetSelectionArgs(bonusMessage.userSelection),
				Result = isWin ? MessageResult.ShowIcon : MessageResult.ShowEmpty,
				TotalWin = (int)bonusMessage.amount
			};
			resultMessage.SetValue(NextRoundIdKey, MiniGameEngine.CurrentRoundIndex);
			// States covers the other doors in their original order with the selected one removed;
			// icons [0, 5, 0] with selection 1 give [dim_lose, dim_lose].
			resultMessage.SetValue(StatesKey, bonusMessage.icons.Where((p, i) => i != bonusMessage.userSelection).Select(p => p > 0 ? DoorDimWinState : DoorDimLoseState));
			yield return resultMessage;
			// A losing door yields no next-round message, so the sequence ends with the result.
			if (isWin)
			{
				var message = GetNextRoundMessage(MiniGameEngine.CurrentRoundIndex + 1, bonusMessage);
				message.RoundMessage.Picks = MaxTreasureRoundPicks;
				yield return message;
			}
		}
		//Treasure
		private IEnumerable<BaseMessage> GetTreasureRoundResult(BRITEVEX.Shared.API.Model.GameNRE.CommonResponse bonusMessage)
		{
			// A Closed state means this pick ended the bonus: the coin value is shown, the
			// multiplier is moved onto it when above 1, and the remaining items are dimmed.
			if (GameState == BonusState.Closed)
			{
				yield return GetShowDigitMessage(bonusMessage);

				if (bonusMessage.multiplayer > 1)
					yield return GetMoveMultiplierToDigitMessage(bonusMessage);

				yield return GetShowDimmedItemsMessage(bonusMessage); 
				yield break;
			}

			// While the round is still open the pick revealed a multiplier; only values above 2
			// get a move message, so the first multiplier of 2 is shown without one.
			yield return GetShowMultiplierMessage(bonusMessage);
			if (bonusMessage.multiplayer > DefaultMultiplier)
				yield return GetMoveMultiplierToMultiplierMessage(bonusMessage);
		}

		private BaseMessage GetShowDigitMessage(BRITEVEX.Shared.API.Model.GameNRE.CommonResponse bonusMessage)
		{			
			return new RoundMessage
			{
				SelectionArgs = GetSelectionArgs(bonusMessage.userSelection),
				AllValues = bonusMessage.values.Cast<object>(),
				SelectedValue = bonusMessage.values[bonusMessage.userSelection]
			};
		}

		private BaseMessage GetMoveMultiplierToDigitMessage(BRITEVEX.Shared.API.Model.GameNRE.CommonResponse bonusMessage)
		{
			var message = new RoundMessage()
			{
				Result = MessageResult.PickFromMinotaurRound,
				SelectedValue = (int)bonusMessage.levelAmount,
				TotalWin = (int)bonusMessage.amount,
			};
			message.SetValue(MultiplierKey, bonusMessage.multiplayer);
			return message;
		}

		private BaseMessage GetShowDimmedItemsMessage(BRITEVEX.Shared.API.Model.GameNRE.CommonResponse bonusMessage)
		{
			var message = new RoundMessage()
			{
				Result = MessageResult.AnimateTreasureBonus,
				SelectionArgs = GetSelectionArgs(bonusMessage.userSelection),
				TotalWin = (int)bonusMessage.amount,
			};
			// Positive values mark coin items and all others multiplier items; values [50, 0, 20]
			// give [dim_coins, dim_multip, dim_coins].
			message.SetValue(StatesKey, bonusMessage.values.Select(p => p > 0 ? TreasureDimCoinsState : TreasureDimMultiplierState));
			return message;
		}

		private BaseMessage GetShowMultiplierMessage(BRITEVEX.Shared.API.Model.GameNRE.CommonResponse bonusMessage)
		{
			var message = new RoundMessage
			{
				Result = MessageResult.ShowIcon,
				SelectionArgs = GetSelectionArgs(bonusMessage.userSelection),
			};
			message.SetValue(MultiplierKey, bonusMessage.multiplayer);
			return message;
		}

		private BaseMessage GetMoveMultiplierToMultiplierMessage(BRITEVEX.Shared.API.Model.GameNRE.CommonResponse bonusMessage)
		{
			return new RoundMessage
			{
				Result = MessageResult.MoveMultiplier,
				SelectionArgs = GetSelectionArgs(bonusMessage.userSelection),
			};
		}

		private NextRoundMessage GetNextRoundMessage(int roundId, BRITEVEX.Shared.API.Model.GameNRE.CommonResponse response)
		{
			// Next-round messages carry only the running total, truncated to int.
			var message = new RoundMessage {TotalWin = (int)response.amount};
			return new NextRoundMessage(roundId, message);
		}

		protected override IRoundMessage GetFinishMessage(BRITEVEX.Shared.API.Model.GameNRE.CommonResponse response)
		{
			var message = base.GetFinishMessage(response);
			// A bonusFinishType of 2 or more tags the finish as win; anything lower as lose.
			message.SetValue(WinStateKey, response.bonusFinishType > 1 ? WinState : LoseState);
			return message;
		}
	}
}
