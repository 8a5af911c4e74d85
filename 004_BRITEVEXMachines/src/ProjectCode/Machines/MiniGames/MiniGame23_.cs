/*
 * Runs a multi-round pick bonus: each round reveals the picked item and shows the other items
 * dimmed. A winning pick advances _currentRoundIndex and queues the next round, while a losing
 * pick ends the game. A Finish message follows whenever GameState is Closed. _currentRoundIndex is
 * shared by restore, the start message and every result, and _isWin from the last converted pick
 * decides the finish message's WinType. Restore replays the last saved level through the same
 * conversion.
 */
using System.Collections.Generic;
using System.Linq;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames
{
	internal class MiniGame23 : MiniGameBase
	{
		private const string RoundIndex = "roundIndex";
        
		/// <summary>
		/// Round indexes 0–3. GetRandomMusicalInstrument draws replacement ids from these rounds.
		/// </summary>
		private readonly List<int> _roundsWithBox = new List<int> {0, 1, 2, 3};
		private readonly System.Random _random = new System.Random();
		private int _currentRoundIndex;
		private bool _isWin;

		protected override INextRoundMessage CreateRestoreMessages(CommonResponse bonusMessage)
		{
			var roundMessage = new RoundMessage();
			// The restored total excludes the current level's amount, and the int cast drops any
			// fraction.
			roundMessage.TotalWin = (int) (bonusMessage.amount - bonusMessage.levelAmount);
			roundMessage.IsRestore = true;

			if (bonusMessage.savedDataByLevels != null && bonusMessage.savedDataByLevels.Length > 0)
			{
				// There is one saved entry per level, so three entries put the game in round 2.
				// userChoices is read alongside, so it needs an entry whenever savedDataByLevels
				// has one.
				_currentRoundIndex = bonusMessage.savedDataByLevels.Length - 1;
				bonusMessage.icons = bonusMessage.savedDataByLevels.Last();
				bonusMessage.userSelection = bonusMessage.userChoices.Last();

				roundMessage.SetValue(RoundIndex, _currentRoundIndex);

				// The replay updates _currentRoundIndex and _isWin exactly as a live pick does.
				foreach (var message in ConvertResponceToMessage(bonusMessage, bonusMessage.userSelection))
				{
					RestoreMessages.Add(message);
				}
			}

			return new NextRoundMessage(1, roundMessage);
		}

		protected override void InitializeStartMessage(IRoundMessage initMessage, CommonResponse bonusMessage)
		{
			initMessage.SetValue(RoundIndex, _currentRoundIndex);
		}

		protected override void OnUserSelection(object sender, SelectionEventArgs e)
		{
			MiniGameEngine.ProceedMessage(new RoundMessage(MessageResult.DisabledSelections), false);
			base.OnUserSelection(sender, e);
		}

		protected override IEnumerable<IMessageCore> ConvertResponceToMessage(CommonResponse bonusMessage,
			int localSelection)
		{
			var roundMessage = GetRoundMessage((int) bonusMessage.amount, 0, bonusMessage.icons[bonusMessage.userSelection], bonusMessage.userSelection);
			roundMessage.AllValues = bonusMessage.icons.Cast<object>();
			var otherIds = new List<string>();
			var otherValues = new List<object>();
			// For each item not picked, a zero icon gets a random box id with "dim_lose", and any
			// other value gets the current round id with "dim_win". States and OtherValues stay
			// index-parallel.
			for (int i = 0; i < bonusMessage.icons.Length; i++)
			{
				if (i != bonusMessage.userSelection)
				{
					if (bonusMessage.icons[i] == 0)
					{
						otherIds.Add(GetRandomMusicalInstrument());
						otherValues.Add("dim_lose");
					}
					else
					{
						otherIds.Add(_currentRoundIndex.ToString());
						otherValues.Add("dim_win");
					}
				}
			}

			roundMessage.States = otherIds;
			roundMessage.OtherValues = otherValues;
			roundMessage.SetValue(RoundIndex, _currentRoundIndex);
			// A picked value above zero counts as a win.
			if (roundMessage.SelectedValue > 0)
			{
				_isWin = true;
				roundMessage.Result = MessageResult.Win;
				yield return roundMessage;
				if (GameState == BonusState.Closed)
				{
					yield return new RoundMessage(MessageResult.LastRound);
				}
				else
				{
					var winMessage = new RoundMessage {TotalWin = roundMessage.TotalWin};
					// The index is incremented before it is stored, so a win in round 0 sets
					// RoundIndex 1 and next-round number 2.
					winMessage.SetValue(RoundIndex, ++_currentRoundIndex);
					yield return new NextRoundMessage(_currentRoundIndex + 1, winMessage);
				}
			}
			else
			{
				_isWin = false;
				// On a loss, RoundIndex is overwritten with a box id instead of the round number.
				roundMessage.SetValue(RoundIndex, GetRandomMusicalInstrument()); 
				roundMessage.Result = MessageResult.Lose;
				yield return roundMessage;
			}

			// This check runs after both branches, so a closing win yields LastRound and then
			// Finish, and a loss while closed yields Finish.
			if (GameState == BonusState.Closed)
			{
				yield return new RoundMessage(MessageResult.Finish);
			}
		}

		private string GetRandomMusicalInstrument()
		{
			// Round 4 and above have no box and return their own index.
			if (!_roundsWithBox.Contains(_currentRoundIndex))
			{
				return _currentRoundIndex.ToString();
			}
			//Синхронизация идентификаторов обек/табло
			_roundsWithBox.Remove(_currentRoundIndex);
			// The current round is removed first so it is never drawn; round 1, for example, draws
			// from {0,2,3}. It is appended back afterwards, which keeps the same four values in
			// the list.
			var index = _random.Next(_roundsWithBox.Count);
			var instrument = _roundsWithBox[index];
			_roundsWithBox.Add(_currentRoundIndex);
			return instrument.ToString();
		}

		protected override IRoundMessage GetFinishMessage(CommonResponse response)
		{
			var roundMessage = base.GetFinishMessage(response);
			// Reflects only the most recent converted pick.
			roundMessage.SetValue("WinType", _isWin ? "win" : "lose");
			return roundMessage;
		}
	}
}
