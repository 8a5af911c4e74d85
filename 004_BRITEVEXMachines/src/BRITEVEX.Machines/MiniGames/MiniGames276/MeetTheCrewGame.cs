/*
 * Runs a pick game as a numbered sequence of regular rounds plus a rescue round, and turns server
 * responses into messages for the engine. A private round counter picks which screen each
 * NextRoundMessage targets, and setting it also updates the rescue flags. Play starts with the
 * first-round or restore message. CreateNextRoundMessage, CreateVideoPopupMessage and
 * CreateRescueRoundMessage then move through the rounds using that counter. The win, lose and
 * dimmed builders only package a pick outcome with the total win, the chosen index and the full
 * button list. Every public method calls CheckIfActive before doing anything else.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames.MiniGames276
{
	public class MeetTheCrewGame : LoveBoatGameBase
	{
		#region Constants

		private const string StrInstrState = "INSTRSTATE";
		private const string StrDimmedState = "DIMMEDSTATE";
		private const string StrDimmedVals = "DIMMEDVALS";
		private const string StrAllBtns = "ALLBTNS";
		private const string StrSelectedIndex = "SELECTEDINDEX";
		private const string StrPointsWin = "POINTSWIN";

		private const string StrDefault = "default";
		private const string StrAfterSaveState = "after_save_state";

		private const string StrDimmedWin = "dimmed_win";
		private const string StrDimmedLose = "dimmed_lose";

		#endregion

		/// <summary>
		/// Screen indexes for the video popups, looked up with the current round counter minus one,
		/// so round 1 plays screen 5 and round 5 plays screen 13.
		/// </summary>
		public readonly List<int> VideoIndexes = new List<int> { 5, 7, 9, 11, 13 };
		/// <summary>
		/// CreateNextRoundMessage looks this up with the counter minus one after advancing it, so
		/// moving from round 1 to round 2 targets screen 6.
		/// </summary>
		private readonly List<int> _roundsIndexes = new List<int> { 4, 6, 8, 10, 12, 14 };

		private int _roundIndex;
		private readonly List<int> _allRegularRoundButtons;
		private readonly List<int> _allRescueRoundButtons;


		/// <summary>
		/// Values 1 and up are regular rounds and 6 is the rescue round. The setter's checks run in
		/// order. Setting 1 while on rescue marks IsRescued and leaves IsOnRescue true. Setting 6
		/// enters rescue. Any other value clears rescue.
		/// </summary>
		private int CurrentRoundIndex
		{
			get { return _roundIndex; }
			set
			{
				_roundIndex = value;
				if (IsOnRescue && value == 1)
				{
					IsRescued = true;
					return;
				}

				if (_roundIndex == 6)
				{
					IsOnRescue = true;
					return;
				}

				IsOnRescue = false;
			}
		}

		public bool IsOnRescue { get; private set; }
		/// <summary>
		/// Selects the "after_save_state" instruction state. Only the round setter and
		/// CreateRestoreMessage change it.
		/// </summary>
		private bool IsRescued;

		public MeetTheCrewGame()
		{
			// Button lists are built once here: five buttons for regular rounds and four for the
			// rescue round.
			_allRegularRoundButtons = CreateButtonsIndexes(5);
			_allRescueRoundButtons = CreateButtonsIndexes(4);
		}

		public override void AddWinAmount(double amount)
		{
			CheckIfActive();

			// A zero or negative amount marks the pick as lost. A positive amount leaves
			// LastPickResult as it was.
			if (amount <= 0) LastPickResult = PickResult.Lose;

			base.AddWinAmount(amount);
		}


		public void SetRescueResult(CommonResponse bonusMessage)
		{

			CheckIfActive();

			// The icon under the user's selection decides the result: 0 means Lose, and any other
			// value resets it to None.
			LastPickResult = bonusMessage.icons[bonusMessage.userSelection] == 0
						   ? PickResult.Lose
						   : PickResult.None;
		}


		public override NextRoundMessage CreateFirstRoundMessage()
		{
			CheckIfActive();

			CurrentRoundIndex = 1;
			// Needed because setting the counter to 1 while on rescue keeps IsOnRescue true.
			IsOnRescue = false;

			var message = new RoundMessage(MessageResult.MeetTheCrewNormalOpenInstruction)
			{
				TotalWin = (int)TotalWinAmount,
				Picks = 1,
			};

			message.SetValue(StrInstrState, IsRescued ? StrAfterSaveState : StrDefault);

			// With the counter at 1 this resolves to FirstRoundIndex itself.
			return new NextRoundMessage(
				CurrentRoundIndex + FirstRoundIndex - 1,
				message);
		}

		public override NextRoundMessage CreateRestoreMessage(CommonResponse bonusMessage)
		{
			CheckIfActive();

			if (bonusMessage.savedDataByLevels != null)
			{
				// Reads the saved value at the user's choice for the last saved level, so
				// userChoices must be at least as long as savedDataByLevels. A zero there means
				// the game stopped in the rescue round.
				var levelIndex = bonusMessage.savedDataByLevels.Length - 1;
				IsOnRescue = bonusMessage.savedDataByLevels[levelIndex][bonusMessage.userChoices[levelIndex]] == 0;
			}
			else
				IsOnRescue = false;

			// Example: bonusLevel 2 restores into round 3. A rescue restore uses 6, which also
			// keeps IsOnRescue true through the setter.
			CurrentRoundIndex = IsOnRescue ? 6 : bonusMessage.bonusLevel + 1;

			TotalWinAmount = GetNormalAmount(bonusMessage.amount);

			if (!IsOnRescue)
				IsRescued = (CurrentRoundIndex == 1) && ((int)TotalWinAmount != 0);

			var message = new RoundMessage(MessageResult.MeetTheCrewNormalOpenInstruction)
			{
				TotalWin = (int)TotalWinAmount,
				Picks = 1,
			};

			message.SetValue(StrInstrState, IsRescued ? StrAfterSaveState : StrDefault);

			// Each round takes two screens. Round 1 maps to FirstRoundIndex, round 3 to
			// FirstRoundIndex + 4, and rescue (6) to FirstRoundIndex + 10, the same screen
			// CreateRescueRoundMessage uses.
			return new NextRoundMessage(
				(CurrentRoundIndex * 2) + FirstRoundIndex - 2,
				message);
		}

		public NextRoundMessage CreateNextRoundMessage()
		{
			CheckIfActive();

			LastPickResult = PickResult.None;
			// Advancing to 6 here puts the game into rescue through the setter.
			CurrentRoundIndex += 1;

			var message = new RoundMessage(MessageResult.MeetTheCrewNormalOpenInstruction)
			{
				TotalWin = (int)TotalWinAmount,
				Picks = 1,
			};

			message.SetValue(StrInstrState, StrDefault);

			return new NextRoundMessage(_roundsIndexes[CurrentRoundIndex - 1], message);
		}

		public NextRoundMessage CreateVideoPopupMessage()
		{
			CheckIfActive();

			IsVideoPlaying = true;

			var message = new RoundMessage
			{
				Picks = 1,
			};

			// Uses the current round without advancing it, so this runs between a round's result
			// and CreateNextRoundMessage.
			return new NextRoundMessage(VideoIndexes[CurrentRoundIndex - 1], message);
		}

		public NextRoundMessage CreateRescueRoundMessage()
		{
			CheckIfActive();

			LastPickResult = PickResult.None;
			// Setting 6 turns IsOnRescue on through the setter.
			CurrentRoundIndex = 6;

			var message = new RoundMessage
			{
				TotalWin = (int)TotalWinAmount,
				Picks = 1,
			};

			return new NextRoundMessage(FirstRoundIndex + 10, message);
		}

		public IMessageCore CreateRescueWinMessage(SelectionEventArgs localSelection)
		{
			CheckIfActive();

			var message = new RoundMessage(MessageResult.MeetTheCrewNormalFinalWin)
			{
				SelectionArgs = localSelection,
			};

			message.SetValue(StrAllBtns, _allRescueRoundButtons);

			return message;
		}

		public IMessageCore CreateRescueLoseMessage(SelectionEventArgs localSelection)
		{
			CheckIfActive();

			var message = new RoundMessage(MessageResult.MeetTheCrewNormalFinalLose)
			{
				SelectionArgs = localSelection,
			};

			message.SetValue(StrAllBtns, _allRescueRoundButtons);

			return message;
		}

		public IMessageCore CreateRescueDimmedMessage(CommonResponse bonusMessage, SelectionEventArgs localSelection)
		{
			CheckIfActive();

			var message = new RoundMessage(MessageResult.MeetTheCrewDimmer)
			{
				SelectionArgs = localSelection,
			};

			message.SetValue(StrAllBtns, _allRescueRoundButtons);
			// One entry per icon: positive icons become "dimmed_win", and zero or negative ones
			// become "dimmed_lose".
			message.SetValue(StrDimmedState, bonusMessage.icons.Select(i => i > 0 ? StrDimmedWin : StrDimmedLose));

			return message;
		}

		public IMessageCore CreateWinMessage(CommonResponse bonusMessage, SelectionEventArgs localSelection)
		{
			CheckIfActive();

			var message = new RoundMessage(MessageResult.MeetTheCrewNormalWin)
			{
				SelectionArgs = localSelection,
				TotalWin = (int)TotalWinAmount
			};

			message.SetValue(StrSelectedIndex, localSelection.Index);
			// The round's level amount is normalized with GetNormalAmount before it is shown.
			message.SetValue(StrPointsWin, GetNormalAmount(bonusMessage.levelAmount));
			message.SetValue(StrAllBtns, _allRegularRoundButtons);

			return message;
		}

		public IMessageCore CreateLoseMessage(SelectionEventArgs localSelection)
		{
			CheckIfActive();

			var message = new RoundMessage(MessageResult.MeetTheCrewNormalFail)
			{
				SelectionArgs = localSelection,
				TotalWin = (int)TotalWinAmount
			};

			message.SetValue(StrSelectedIndex, localSelection.Index);
			message.SetValue(StrAllBtns, _allRegularRoundButtons);

			return message;
		}

		public IMessageCore CreateDimmedMessage(CommonResponse bonusMessage, SelectionEventArgs localSelection)
		{
			CheckIfActive();

			var message = new RoundMessage(MessageResult.MeetTheCrewPostFinalDimmer)
			{
				SelectionArgs = localSelection,
				TotalWin = (int)TotalWinAmount
			};

			message.SetValue(StrAllBtns, _allRegularRoundButtons);
			message.SetValue(StrDimmedState, bonusMessage.icons.Select(v => v > 0 ? StrDimmedWin : StrDimmedLose));
			// Each icon value is normalized the same way, paired by position with the dimmed
			// states above.
			message.SetValue(StrDimmedVals, bonusMessage.icons.Select(v => GetNormalAmount(v)));

			return message;
		}
	}
}
