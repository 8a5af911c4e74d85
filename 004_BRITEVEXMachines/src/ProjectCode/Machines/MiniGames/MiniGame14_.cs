/*
 * Turns a pick-bonus server response into the sequence of round messages the minigame engine
 * plays. For a live pick, the response is wrapped in a MiniGame14Dto and three messages follow: a
 * win or lose result, chosen by whether the picked icon is positive; a custom message that reveals
 * the items not picked; and either the next round's init message or a last-round marker once
 * GameState is Closed. On restore the same builders fill RestoreMessages, and the returned message
 * reopens the saved level showing the total won before that level. Every message is built through
 * CreateRoundMessage, so each one carries the selection index and its selection args.
 */
using System.Collections.Generic;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using Evtero.Ext;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames
{
	internal class MiniGame14 : MiniGameBase
	{
		/// <summary>
		/// IsBigWin compares this value with response.bonusFinishType; any other finish type is
		/// reported as "small_win".
		/// </summary>
		private const int BigWin = 2;
		private const int PickPerRound = 1;

		private const string WinValue = "WinValue";
		private const string WinType = "WinType";
		private const string TotalWin = "TotalWin";
		private const string WinItemValues = "WinItemValues";
		private const string NotSelectedWinItemIds = "NotSelectedWinItemIds";
		private const string NotSelectedLoseItemIds = "NotSelectedLoseItemIds";
		/// <summary>
		/// Joined with an icon index to form item ids, so index 3 gives "item_3".
		/// </summary>
		private const string Item = "item_";

		protected override IEnumerable<IMessageCore> ConvertResponceToMessage(CommonResponse bonusMessage,
			int localSelection)
		{
			var responseDto = new MiniGame14Dto(bonusMessage);
			yield return GetRoundResultMessage(responseDto);
			yield return CreateCustomMessage(responseDto);

			// A next round is announced only while the bonus is open. Its index is one past the
			// engine's current round, so round 0 leads to round 1.
			if (GameState != BonusState.Closed)
			{
				yield return GetNextRoundMessage(responseDto, MiniGameEngine.CurrentRoundIndex + 1);
			}
			else
			{
				yield return new RoundMessage {Result = MessageResult.LastRound};
			}
		}

		protected override INextRoundMessage CreateRestoreMessages(CommonResponse bonusMessage)
		{
			// The DTO is filled by hand here because the response constructor sets initialAmount
			// to amount. Here it is amount minus levelAmount, so amount 500 and levelAmount 200
			// give 300, the total before the saved level's win.
			var responseDto = new MiniGame14Dto
			{
				user_selection = bonusMessage.userSelection,
				amount = bonusMessage.amount,
				level_amount = bonusMessage.levelAmount,
				icons = bonusMessage.icons,
				bonusLevel = bonusMessage.bonusLevel,
				initialAmount = bonusMessage.amount - bonusMessage.levelAmount
			};

			// The queue holds, in order: the Restore marker, a win result (restore always replays
			// a win), the reveal of the other items, and the round after the saved one. The
			// returned message reopens the saved level itself.
			var finishRestoreMessage = new RoundMessage {Result = MessageResult.Restore};
			RestoreMessages.Add(finishRestoreMessage);
			RestoreMessages.Add(CreateWinMessage(responseDto));
			RestoreMessages.Add(CreateCustomMessage(responseDto));
			RestoreMessages.Add(GetNextRoundMessage(responseDto, responseDto.bonusLevel + 1));
			return GetNextRoundMessage(responseDto, responseDto.bonusLevel, isBonusRestore: true);
		}

		private RoundMessage GetRoundResultMessage(MiniGame14Dto bonusDto)
		{
			// icons holds one value per item, and user_selection must be a valid index into it. A
			// value above zero means a win; zero or a negative value means a loss.
			if (bonusDto.icons[bonusDto.user_selection] > 0)
			{
				return CreateWinMessage(bonusDto);
			}
			return CreateLoseMessage(bonusDto);
		}

		private RoundMessage CreateWinMessage(MiniGame14Dto bonusDto)
		{
			var roundMessage = CreateRoundMessage(bonusDto, MessageResult.Win);
			// TotalWin carries the running total, and WinValue carries only this level's win.
			roundMessage.SetValue(TotalWin, bonusDto.amount.ToCommaSeparatedString());
			roundMessage.SetValue(WinValue, bonusDto.level_amount.ToCommaSeparatedString());
			return roundMessage;
		}

		private RoundMessage CreateLoseMessage(MiniGame14Dto bonusDto)
		{
			return CreateRoundMessage(bonusDto, MessageResult.Lose);
		}

		private RoundMessage CreateCustomMessage(MiniGame14Dto bonusDto)
		{
			var roundMessage = CreateRoundMessage(bonusDto, MessageResult.Custom);
			var notSelectedWinItemIds = new List<string>();
			var notSelectedLoseItemIds = new List<string>();
			var winItemValues = new List<string>();
			// Skips the picked item and sorts the rest into win ids and lose ids. winItemValues
			// stays parallel to the win ids. For example, icons {0,50,0} with selection 0 give win
			// ids item_1 with value 50, and lose ids item_2.
			for (int i = 0; i < bonusDto.icons.Length; i++)
			{
				if (i != bonusDto.user_selection)
				{
					if (bonusDto.icons[i] > 0)
					{
						notSelectedWinItemIds.Add(Item + i);
						// The int value is widened to double so it is formatted by the same call
						// as the amounts.
						double itemValue = bonusDto.icons[i];
						winItemValues.Add(itemValue.ToCommaSeparatedString());
					}
					else
					{
						notSelectedLoseItemIds.Add(Item + i);
					}
				}
			}

			roundMessage.SetValue(NotSelectedWinItemIds, notSelectedWinItemIds);
			roundMessage.SetValue(WinItemValues, winItemValues);
			roundMessage.SetValue(NotSelectedLoseItemIds, notSelectedLoseItemIds);
			return roundMessage;
		}

		private RoundMessage CreateRoundMessage(MiniGame14Dto bonusDto, MessageResult messageType)
		{
			var roundMessage = new RoundMessage
			{
				Result = messageType,
				SelectedValue = bonusDto.user_selection,
				SelectionArgs = GetSelectionArgs(bonusDto.user_selection)
			};
			return roundMessage;
		}

		private NextRoundMessage GetNextRoundMessage(MiniGame14Dto bonusDto, int roundIndex, bool isBonusRestore = false)
		{
			return new NextRoundMessage(roundIndex, GetInitRoundMessage(bonusDto, isBonusRestore));
		}

		private RoundMessage GetInitRoundMessage(MiniGame14Dto bonusDto, bool isBonusRestore = false)
		{
			// During restore the saved level opens with initialAmount, so the shown total excludes
			// that level's own win until it is replayed.
			var amount = bonusDto.amount;
			if (isBonusRestore)
			{
				amount = bonusDto.initialAmount;
			}

			var roundMessage = new RoundMessage {Picks = PickPerRound, Result = MessageResult.InitRound};
			roundMessage.SetValue(TotalWin, amount.ToCommaSeparatedString());
			return roundMessage;
		}

		protected override IRoundMessage GetFinishMessage(
			CommonResponse response)
		{
			var roundMessage = base.GetFinishMessage(response);
			// A finish type equal to BigWin gives "big_win"; every other value gives "small_win".
			roundMessage.SetValue(WinType, IsBigWin(response) ? "big_win" : "small_win");
			return roundMessage;
		}

		private bool IsBigWin(CommonResponse response)
		{
			return response.bonusFinishType == BigWin;
		}
	}

	/// <summary>
	/// bonusLevel is set only by the restore path. With the response constructor it stays 0, and
	/// initialAmount equals amount.
	/// </summary>
	internal class MiniGame14Dto
	{
		public MiniGame14Dto()
		{
			
		}

		public MiniGame14Dto(CommonResponse bonusResponse)
		{
			user_selection = bonusResponse.userSelection;
			amount = bonusResponse.amount;
			initialAmount = bonusResponse.amount;
			level_amount = bonusResponse.levelAmount;
			icons = bonusResponse.icons;
		}

		public int user_selection;
		public int bonusLevel;
		public double amount;
		public double initialAmount;
		public double level_amount;
		public int[] icons;
	}
}
