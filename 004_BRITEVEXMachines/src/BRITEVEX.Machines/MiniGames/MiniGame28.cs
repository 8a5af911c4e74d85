/*
 * Runs a dice-then-slot bonus game on top of MiniGameBase. On the player's dice roll the client
 * draws one candidate first-die value per possible sum and sends them as a bracketed list; the
 * server's amount is the dice sum, which becomes the spin count, and the die faces are rebuilt
 * from that list. The slot pick fixes a multiplier icon, and each machine spin counts the spins
 * down and maps the win back to a paytable row. The paytable from the start response, the spin
 * count and the icon are kept in fields that every round relies on, and a restore rebuilds them
 * from the bonus step history.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames
{
	public class MiniGame28 : MiniGameBase
	{
		/// <summary>
		/// Compared with MiniGameEngine.CurrentRoundIndex in both switch statements below.
		/// </summary>
		private const int IntroPopupRound = 0;
		private const int DicesRound = 1;
		private const int SlotsRound = 2;
		private const int MachineRound = 3;
		private const int WinRound = 4;

		private const string SpinsAmount = "SpinsAmount";
		private const string WinAmount = "WinAmount";

		private const int DiceMinValue = 1;
		private const int DiceMaxValue = 6;

		private const string Dice0 = "Dice0";
		private const string Dice1 = "Dice1";
		private const string Slot = "Slot";
		private const string Paytable = "Paytable";
		private const string SpinResult = "SpinResult";

		/// <summary>
		/// Paytable from the start response with consecutive duplicates removed; GetSpinResult
		/// returns indexes into it.
		/// </summary>
		private int[] _values;
		/// <summary>
		/// Spins left: set to the dice sum, then lowered once for each machine response.
		/// </summary>
		private int _spins;
		/// <summary>
		/// Value of the picked icon, used as the divisor in GetSpinResult.
		/// </summary>
		private int _slot;

		/// <summary>
		/// Row i-2 lists the first-die faces that can make sum i while the second die stays within
		/// 1..6; for example row 5 (sum 7) allows 1..6 and row 9 (sum 11) allows only 5 or 6.
		/// </summary>
		private readonly int[][] _rollValues = new[]
		{
			new[] {1},
			new[] {1, 2},
			new[] {1, 2, 3},
			new[] {1, 2, 3, 4},
			new[] {1, 2, 3, 4, 5},
			new[] {1, 2, 3, 4, 5, 6},
			new[] {2, 3, 4, 5, 6},
			new[] {3, 4, 5, 6},
			new[] {4, 5, 6},
			new[] {5, 6},
			new[] {6}
		};

		private int[] _rollValueAll;

		/// <summary>
		/// Returns 11 entries, one per sum from 2 to 12, each a random face from its row;
		/// NextDouble is below 1, so the floored index is always inside the row.
		/// </summary>
		private int[] GenerateRollValues()
		{
			var r = new Random();

			var dices = new int[11];
			for (var i = 2; i <= 12; i++)
			{
				var index = i - 2;
				var values = _rollValues[index];
				dices[index] = values[Convert.ToInt32(Math.Floor(r.NextDouble()*values.Length))];
			}
			return dices;
		}

		#region Overrides of MiniGameBase

		protected override INextRoundMessage LoadStartRound(CommonResponse response)
		{
			_values = FormatValues(response.values);

			return base.LoadStartRound(response);
		}

		/// <summary>
		/// History entry 0 is the dice step and entry 1 the slot pick; each later entry is one
		/// spin.
		/// </summary>
		protected override INextRoundMessage CreateRestoreMessages(CommonResponse bonusMessage)
		{
			var history = bonusMessage.bonus_step_history;

			if (history.Length < 1)
			{
				throw new ArgumentException(string.Format("There is no bonus step history, something gone really wrong"));
			}

			var dicesStepResult = bonusMessage.bonus_step_history[0]; // step w/ dices

			_spins = Convert.ToInt32(dicesStepResult.amount);

			if (history.Length == 1) // we are inside DiceRound
			{
				var dice = dicesStepResult.addInfo.Trim('[', ']');
				var addInfoSplit = dice.Split(',');

				// addInfo holds the same bracketed list built in OnUserSelection, so the sum picks
				// its entry: a sum of 9 reads element 7.
				var dice0 = Convert.ToInt32(addInfoSplit[_spins - 2]);

				RestoreMessages.Add(DicesWinMessage(_spins, dice0));

				return new NextRoundMessage(DicesRound, new RoundMessage {Picks = DicesRound});
			}
			else
			{
				var slotsStepResult = bonusMessage.bonus_step_history[1]; // step w/ slots

				// Removes the spins already played, e.g. a sum of 9 with a history of 5 entries
				// leaves 6.
				_spins = _spins - ((history.Length - 2));

				_slot = slotsStepResult.icons[slotsStepResult.userSelection];

				var message = new RoundMessage(MessageResult.Start);
				message.SelectedValue = slotsStepResult.userSelection;
				message.Picks = _spins;
				message.SetValue(Slot, _slot.ToString());
				message.SetValue(SpinsAmount, _spins);
				// The last entry's amount is a spin result only when at least one spin exists.
				var win = (history.Length > 2) ? history[history.Length - 1].amount : 0d;
				message.SetValue(WinAmount, win);
				SetPaytableMessageParams(message, _values);

				RestoreMessages.Add(new RoundMessage(MessageResult.Restore));

				return new NextRoundMessage(MachineRound, message);
			}
		}

		/// <summary>
		/// Runs as an iterator, so state such as _spins changes only while the caller enumerates
		/// the messages.
		/// </summary>
		protected override IEnumerable<IMessageCore> ConvertResponceToMessage(CommonResponse bonusMessage, int localSelection)
		{
			switch (MiniGameEngine.CurrentRoundIndex)
			{
				case SlotsRound:
				{
					var message = new RoundMessage(MessageResult.Pick);
					var index = bonusMessage.userSelection;
					message.SelectionArgs = GetSelectionArgs(index);

					_slot = bonusMessage.icons[index];
					message.SetValue(Slot, _slot.ToString());
					SetSlotMessageParams(message, bonusMessage.icons);
					SetPaytableMessageParams(message, _values);

					yield return message;

					var machineMessage = new RoundMessage(MessageResult.Start);
					machineMessage.SelectedValue = index;
					machineMessage.Picks = _spins;
					machineMessage.SetValue(SpinsAmount, _spins);
					machineMessage.SetValue(WinAmount, 0);
					machineMessage.SetValue(Slot, _slot.ToString());
					SetPaytableMessageParams(machineMessage, _values);

					yield return new NextRoundMessage(MachineRound, machineMessage);
					break;
				}
				case MachineRound:
				{
					var message = new RoundMessage();
					// Decremented before anything is yielded, so the Continue/Info choice below
					// sees the count after this spin.
					message.SetValue(SpinsAmount, --_spins);
					var result = GetSpinResult(bonusMessage);
					message.Result = MessageResult.Win;
					message.SetValue(SpinResult, result.ToString());
					message.SetValue(WinAmount, bonusMessage.amount);

					// A Continue message comes before the win only while spins remain; the last
					// spin is instead followed by an Info message carrying the result.
					if (_spins > 0)
					{
						yield return new RoundMessage(MessageResult.Continue);
					}

					yield return message;

					if (_spins == 0)
					{
						var infoMessage = new RoundMessage(MessageResult.Info);
						infoMessage.SetValue(SpinResult, result.ToString());
						yield return infoMessage;
					}
					break;
				}
				case DicesRound:
				{
					_spins = Convert.ToInt32(bonusMessage.amount);

					// The sum picks the first die from the list sent with the roll, e.g. sum 8
					// reads element 6.
					var dice0 = _rollValueAll[_spins - 2];

					yield return DicesWinMessage(_spins, dice0);
					break;
				}
				default:
					throw new ArgumentException(string.Format("Invalid round index [{0}]", MiniGameEngine.CurrentRoundIndex));
			}
		}

		protected override void OnUserSelection(object sender, SelectionEventArgs e)
		{
			switch (MiniGameEngine.CurrentRoundIndex)
			{
				case IntroPopupRound:
					IntroPopupSelection();
					break;
				case DicesRound:
					// Selection 0 is the roll; any other selection moves on to the slot round.
					if (e.Index == 0)
					{
						_rollValueAll = GenerateRollValues();
						// Sent as "[a,b,...]", the format CreateRestoreMessages parses back.
						e.AdditionalInfo = "[" + string.Join(",", _rollValueAll) + "]";
						base.OnUserSelection(sender, e);
					}
					else
					{
						DicesContinue();
					}
					break;
				case SlotsRound:
					base.OnUserSelection(sender, e);
					break;
				case MachineRound:
					base.OnUserSelection(sender, e);
					break;
				case WinRound:
					break;
				default:
					throw new ArgumentException(string.Format("Invalid round index [{0}]", MiniGameEngine.CurrentRoundIndex));
			}
		}

		#endregion

		private void IntroPopupSelection()
		{
			MiniGameEngine.ProceedMessage(new RoundMessage(MessageResult.Info), false);
			// The dice round opens with Picks = 2.
			MiniGameEngine.ProceedMessage(new NextRoundMessage(DicesRound, new RoundMessage {Picks = 2}), false);
		}

		private void DicesContinue()
		{
			var message = new RoundMessage();
			message.SetValue(WinAmount, 0);
			message.SetValue(SpinsAmount, _spins);
			MiniGameEngine.ProceedMessage(new NextRoundMessage(SlotsRound, message), false);
		}

		private IMessageCore DicesWinMessage(int spins, int dice0)
		{
			var message = new RoundMessage(MessageResult.Win);
			message.SetValue(SpinsAmount, spins);
			// The second die is whatever is left of the sum, e.g. 9 - 4 = 5.
			var dice1 = spins - dice0;
			message.SetValue(Dice0, dice0.ToString());
			message.SetValue(Dice1, dice1.ToString());

			return message;
		}

		/// <summary>
		/// Compacts the array in place, keeping a value only when it differs from the one before
		/// it: [5,5,10,10,20] becomes [5,10,20].
		/// </summary>
		private int[] FormatValues(int[] values)
		{
			var writeIndex = 0;
			var lastValue = -1;
			foreach (var value in values)
			{
				if (lastValue != value)
				{
					lastValue = value;
					values[writeIndex++] = value;
				}
			}
			Array.Resize(ref values, writeIndex);
			return values;
		}

		private void SetPaytableMessageParams(IRoundMessage message, int[] values)
		{
			for (var i = 0; i < values.Length; i++)
			{
				message.SetValue(Paytable + i, values[i]);
			}
		}

		private void SetSlotMessageParams(IRoundMessage message, int[] icons)
		{
			for (var i = 0; i < icons.Length; i++)
			{
				var value = icons[i].ToString();
				message.SetValue(Slot + i, value);
			}
		}

		private int GetSpinResult(CommonResponse response) //spin response
		{
			// Integer division gives the multiplier, e.g. levelAmount 150 with icon 5 gives 30,
			// which matches row 1 of [10,30,50]; -1 is returned when no row matches.
			var paymentAmount = Convert.ToInt32(response.levelAmount)/_slot;
			for (var i = 0; i < _values.Length; i++)
			{
				if (paymentAmount == _values[i])
				{
					return i;
				}
			}

			return -1;
		}
	}
}
