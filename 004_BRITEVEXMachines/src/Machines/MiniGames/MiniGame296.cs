/*
 * Turns server responses into round messages for a three-round mini game that cycles from round 1
 * to round 2 to round 3 and back to round 1. ConvertResponceToMessage picks a per-round generator
 * by the engine's current round index. Each generator yields that round's result message and
 * usually a NextRoundMessage built by GetStartRoundMessage. In round 2 the next-round message is
 * held in _nextRoundMessage. OnRoundReady proceeds it once _selectRoundAnimCounter, which
 * GetSelectRoundResult raises for each pick, falls back to zero.
 */
using System.Linq;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using MinigameEngine.Infrastructure.Executor.Extensions;
using Evtero.Actions;
using Evtero.Ext;
using System.Collections.Generic;

namespace BRITEVEX.Machines.MiniGames
{
	// ReSharper disable once InconsistentNaming
	/// <remarks>
	/// ID 296
	/// </remarks>
	internal class MiniGame296: MiniGameBase
	{
		#region Constants

		/// <summary>
		/// The first round has this many items. OtherValues lists every index except the user's
		/// pick, so a pick of 1 gives [0, 2].
		/// </summary>
		private const int InitRoundItemCount = 3;
		/// <summary>
		/// A round-2 levelAmount below this gets the red crystal state, so 150 is red and 200 is
		/// white.
		/// </summary>
		private const int MinWhiteWinAmount = 200;

		/// <summary>
		/// GetNextRoundIndex steps through these indices in order and wraps from 3 back to 1.
		/// </summary>
		private const int InitRoundIndex = 1;
		private const int SelectRoundIndex = 2;
		private const int ReplayRoundIndex = 3;

		private const string PlaceholderPattern = "item{0}.result_placeholder";
		private const string CrystalPattern = "result{0}";
		private const string LightPattern = "item{0}.light";
		private const string LightEmptyState = "empty";
		private const string CrystalRedState = "show_result2";
		private const string CrystalWhiteState = "show_result";
		private const string PanelWinState = "aditional";
		private const string PanelInstuctionsState = "default";
		private const string EggDimmedWinState = "dim_win";
		private const string EggWinState = "win";
		private const string EggDimmedLoseState = "dim_lose";
		private const string EggLoseState = "lose";


		private const string CrystalColorKey = "Color";
		private const string SelectedButtonKey = "ButtonIndex";
		private const string PicksCountKey = "Picks";
		private const string SelectedItemStateKey = "SelectedState";
		private const string PanelStateKey = "PanelState";
		private const string BigEagleStateKey = "BirdIndex";

		#endregion

		#region Fields

		/// <summary>
		/// True after a restore or any converted response, so OnRoundLoaded posts a Transition
		/// message. A fresh start clears it, so the first round loads without one.
		/// </summary>
		private bool _showTransition;

		/// <summary>
		/// Holds the next-round message from the final round-2 pick until that round's stop
		/// animations report ready.
		/// </summary>
		private NextRoundMessage _nextRoundMessage;
		/// <summary>
		/// GetSelectRoundResult increments this for each pick, and OnRoundReady decrements it on
		/// each Continue-ready event in round 2.
		/// </summary>
		private int _selectRoundAnimCounter;
		#endregion

		#region Methods

		protected override void InitializeStartMessage(IRoundMessage initMessage, CommonResponse bonusMessage)
		{
			_showTransition = false;
			AddPanelState(initMessage, bonusMessage.amount);
			// ReSharper disable once PossibleLossOfFraction
			initMessage.TotalWin = (int) bonusMessage.amount;
			base.InitializeStartMessage(initMessage, bonusMessage);
		}


		protected override INextRoundMessage CreateRestoreMessages(CommonResponse bonusMessage)
		{
			_showTransition = true;
			// The restore resumes in the round after bonusLevel, so a bonusLevel of 1 rebuilds the
			// start of round 2.
			var startRound = bonusMessage.bonusLevel + 1;
			var nextMessage = new NextRoundMessage(startRound, GetStartRoundMessage(startRound, bonusMessage));
			return nextMessage;
		}


		protected override void OnUserSelection(object sender, SelectionEventArgs e)
		{
			SetPlaceholderPosition(e);
			base.OnUserSelection(sender, e);
		}

		private void SetPlaceholderPosition(SelectionEventArgs e)
		{
			// Placeholder snapping applies only to round-2 picks.
			if (MiniGameEngine.CurrentRoundIndex != SelectRoundIndex)
				return;

			var scene = MiniGameEngine.CurrentRound.Scene;

			var placeholder = scene.FindByUniqueId(string.Format(PlaceholderPattern, e.Index));
			var crystal = scene.FindById<global::Evtero.Scene.SceneObject>(string.Format(CrystalPattern, e.Index));
			// Begin and Step(0) run before EndValue is read. The crystal is then set straight to
			// that end position rather than moved over time.
			var range = new MoveToObject(crystal, placeholder);
			range.Begin();
			range.Step(0);
			crystal.Model.Position = range.EndValue;
			var light = scene.FindByUniqueId(string.Format(LightPattern, e.Index));
			// The light of the picked item is switched to its empty state.
			light.PostStateMachineEvent(LightEmptyState);
		}

		protected override void OnRoundLoaded(object sender, System.EventArgs e)
		{
			if (_showTransition)
			{
				MiniGameEngine.ProceedMessage(new RoundMessage(MessageResult.Transition), false);
			}
			base.OnRoundLoaded(sender, e);
		}

		protected override void OnRoundReady(RoundReadyEventArgs e)
		{
			if (MiniGameEngine.CurrentRoundIndex == SelectRoundIndex && e.RoundContext.Result == MessageResult.Continue)
			{ 
				_selectRoundAnimCounter--;

				// The queued round change runs only after every counted stop animation has
				// finished and the last pick has queued a message.
				if (_selectRoundAnimCounter == 0 && _nextRoundMessage != null)
				{
					MiniGameEngine.ProceedMessage(_nextRoundMessage, false); 
					// Clearing the field keeps the same message from being proceeded twice.
					_nextRoundMessage = null;
				}
			}
			base.OnRoundReady(e);
		}

		protected override IEnumerable<IMessageCore> ConvertResponceToMessage(CommonResponse bonusMessage,
			int localSelection)
		{
			_showTransition = true;
			return GetMessageEnumeratorForRound(MiniGameEngine.CurrentRoundIndex)(bonusMessage);
		}

		private delegate IEnumerable<IMessageCore> ResponseEnumerator(CommonResponse bonusMessage);

		private ResponseEnumerator GetMessageEnumeratorForRound(int roundIndex)
		{
			if (roundIndex == InitRoundIndex)
			{
				return GetInitRoundResult;
			}
			if (roundIndex == SelectRoundIndex)
			{
				return GetSelectRoundResult;
			}
			if (roundIndex == ReplayRoundIndex)
			{
				return GetReplayRoundResult;
			}
			// An unknown round index yields no messages.
			return GetEmptyResult;
		}

		private IEnumerable<IMessageCore> GetInitRoundResult(CommonResponse bonusMessage)
		{
			var next = GetNextRoundIndex();
			var selectRoundMessage = GetStartRoundMessage(next, bonusMessage);

			// All icons go out as AllValues, and the unpicked indices go out as OtherValues.
			var otherValues = new List<object>(InitRoundItemCount);
			for (int i = 0; i < InitRoundItemCount; i++)
			{
				if (i != bonusMessage.userSelection)
					otherValues.Add(i);
			}
			yield return new RoundMessage
			{
				SelectionArgs = GetSelectionArgs(bonusMessage.userSelection),
				AllValues = bonusMessage.icons.Cast<object>().ToArray(),
				OtherValues = otherValues,
				TotalWin = (int) bonusMessage.amount,
			};
			// The first round moves straight to round 2 after its result.
			yield return new NextRoundMessage(next, selectRoundMessage);
		}

		private IEnumerable<IMessageCore> GetSelectRoundResult(CommonResponse bonusMessage)
		{
			_selectRoundAnimCounter++;
			var stopROund = new RoundMessage
			{
				SelectedValue = (int) bonusMessage.levelAmount,
				TotalWin = (int)bonusMessage.amount
			};
			stopROund.SetValue(CrystalColorKey,
				bonusMessage.levelAmount < MinWhiteWinAmount ? CrystalRedState : CrystalWhiteState);
			stopROund.SetValue(SelectedButtonKey, LastSelection.Index);
			stopROund.SetValue(PicksCountKey, bonusMessage.bonusMaxLevel);
			// Force is set on every round-2 stop message before it is yielded.
			stopROund.Force = true;
			yield return stopROund;

			// With no picks left, the round change is stored rather than yielded, so OnRoundReady
			// sends it after the animations finish.
			if (bonusMessage.bonusMaxLevel <= 0)
			{
				var next = GetNextRoundIndex();
				var selectRoundMessage = GetStartRoundMessage(next, bonusMessage);
				_nextRoundMessage = new NextRoundMessage(next, selectRoundMessage);
			}
		}

		private IEnumerable<IMessageCore> GetReplayRoundResult(CommonResponse bonusMessage)
		{
			var next = GetNextRoundIndex();
			var selectRoundMessage = GetStartRoundMessage(next, bonusMessage);
			{ 
				var userSelection = bonusMessage.userSelection;
				// Each value maps to a win or lose state, dimmed for items the user did not pick.
				// Values [0, 50, 0] with a pick of 1 give ["dim_lose", "win", "dim_lose"].
				string[] otherValues = bonusMessage.values.Select((p, i) => ToReplayRoundResult(p, i != userSelection)).ToArray();
				var replayMessage = new RoundMessage
				{
					SelectionArgs = GetSelectionArgs(userSelection),
					OtherValues = otherValues
				};
				// The picked item's own state is also passed under its own key.
				replayMessage.SetValue(SelectedItemStateKey, otherValues[userSelection]);
				yield return replayMessage;

				// Once the bonus is closed, no next round is started after the replay result.
				if (GameState != BonusState.Closed)
				{
					yield return new NextRoundMessage(next, selectRoundMessage);
				}
			}
		}

		private string ToReplayRoundResult(int value, bool dimmed = false)
		{
			if (value > 0)
				return dimmed ? EggDimmedWinState : EggWinState;
			return dimmed ? EggDimmedLoseState : EggLoseState;
		}

		private IEnumerable<IMessageCore> GetEmptyResult(CommonResponse bonusMessage)
		{
			yield break;
		}

		private int GetNextRoundIndex()
		{
			// From round 3 or higher this returns to round 1. Otherwise it returns the current
			// index plus one.
			return MiniGameEngine.CurrentRoundIndex >= ReplayRoundIndex
				? InitRoundIndex
				: MiniGameEngine.CurrentRoundIndex + 1;
		}

		private IRoundMessage GetStartRoundMessage(int roundIndex, CommonResponse bonusMessage)
		{
			var roundMessage = new RoundMessage
			{
				TotalWin = (int) bonusMessage.amount
			};
			switch (roundIndex)
			{
				case InitRoundIndex:
					{
						AddPanelState(roundMessage, bonusMessage.amount);
					}
					break;

				case SelectRoundIndex:
					{
						// The first entry of values supplies the bird index, so round 2 needs a
						// non-empty values array.
						roundMessage.SetValue(BigEagleStateKey, bonusMessage.values[0]);
						roundMessage.SetValue(PicksCountKey, bonusMessage.bonusMaxLevel);
						// The pick count is set both as a named value and as the message's Picks
						// property.
						roundMessage.Picks = bonusMessage.bonusMaxLevel;
					}
					break;
			}
			return roundMessage;
		}

		private void AddPanelState(IRoundMessage message, double value)
		{
			// A positive amount shows the win panel, and zero or a negative amount shows the
			// instructions panel.
			message.SetValue(PanelStateKey, value > 0 ? PanelWinState : PanelInstuctionsState);
		}
		#endregion
	}
}
