/*
 * Holds the text and animation objects of the free spins bottom panel and formats balance, win,
 * total win and multiplier into them using the invariant culture. The constructor reads the
 * duration of the multiplier animation's "playState" state once, so multiplier_anim and that state
 * must exist. Each text setter returns quietly when its text object is null.
 */
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.States;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace BRITEVEX.Machines.Slots.Games.Game276
{
	public class LoveBoatFreeSpinsBottomPanel
	{
		public const string MultiplayerPlayState = "playState";

		private readonly TextSceneObject _balanceText;
		private readonly TextSceneObject _winText;
		private readonly TextSceneObject _totalWinText;
		private readonly List<TextSceneObject> _multiplierText;
		private readonly SceneObject _multiplier;

		private readonly float _multiplierPlayDuration;

		public LoveBoatFreeSpinsBottomPanel(SceneObject sceneObject)
		{
			_balanceText = sceneObject.BFSearch<TextSceneObject>("balance_text");
			_winText = sceneObject.BFSearch<TextSceneObject>("win_text");
			_totalWinText = sceneObject.BFSearch<TextSceneObject>("total_win_text");
			_multiplierText = sceneObject.FindAllById<TextSceneObject>("multiplier_text");
			_multiplier = sceneObject.BFSearch<SceneObject>("multiplier_anim");

			_multiplierPlayDuration = _multiplier.StateMachine.FindStateById(MultiplayerPlayState).EnterAction.Duration;
		}

		public float MultiplierPlayDuration { get { return _multiplierPlayDuration; } }

		public void PostMultiplayerPlay()
		{
			_multiplier.PostStateMachineEvent(MultiplayerPlayState);
		}

		public void SetMultiplier(int value)
		{
			if (_multiplierText == null) return;

			foreach (var multiplierText in _multiplierText)
			{
				// The panel prefixes a lowercase "x", unlike the popups' "X", so a value of 3
				// shows "x3".
				multiplierText.Text = "x" + value;
			}
		}

		public void SetTotalWin(double amount, bool fractional)
		{
			if (_totalWinText == null) return;
			// fractional picks two decimals: 1234.4 shows "1,234.40", otherwise "1,234".
			_totalWinText.Text = amount.ToString(fractional ? "#,0.00" : "#,0", CultureInfo.InvariantCulture);
		}

		public void SetWin(double amount, bool fractional)
		{
			if (_winText == null) return;
			_winText.Text = amount.ToString(fractional ? "#,0.00" : "#,0", CultureInfo.InvariantCulture);
		}

		public void SetBalance(double balance)
		{
			if (_balanceText == null) return;

			// Below 10,000,000 two decimals are kept, so 1234.5 gives "1,234.50". From there up,
			// the balance is rounded away from zero, so 12,345,678.5 becomes 12,345,679 before
			// ToCommaSeparatedString formats it.
			if (balance < 10000000)
			{
				_balanceText.Text = balance.ToString("#,0.00", CultureInfo.InvariantCulture);
			}
			else
			{
				var value = Math.Round(balance, MidpointRounding.AwayFromZero);
				_balanceText.Text = value.ToCommaSeparatedString();
			}
		}
	}
}
