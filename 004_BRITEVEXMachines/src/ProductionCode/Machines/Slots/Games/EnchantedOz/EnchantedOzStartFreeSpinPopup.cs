/*
 * Shows the free-spins start popup in one of several themed variants. WithParams picks the theme
 * child from the minigame id, hooks that theme's button and drives its state machine. The With*
 * setters write one formatted value into every text object that shares an id. A click plays the
 * theme's hide state and closes the popup with Unit, and WithParams must run first because
 * HidePopup reads the theme it stores.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.UI;

namespace BRITEVEX.Machines.Slots.Games.Game289
{
	[MachinesSceneResource("popups/start_freespins/scene.object")]
	public class EnchantedOzStartFreeSpinPopup : Popup<Unit>
	{
		/// <summary>
		/// Holds every text object found for this id, so a value set once shows in each copy across
		/// the theme variants.
		/// </summary>
		private readonly List<TextSceneObject> _totalWinTexts;
		private readonly List<TextSceneObject> _multiplierTexts;
		private readonly List<TextSceneObject> _formulaTexts;
		private readonly List<TextSceneObject> _freespinTexts;
		private SceneObject _currentPopupTheme;
		private bool _isAdditional;
		private Button _startButton;
		public EnchantedOzStartFreeSpinPopup(SceneObject rootSceneObject) : base(rootSceneObject)
		{
			_totalWinTexts = _sceneObject.FindAllById<TextSceneObject>("total_win_text");
			_multiplierTexts = _sceneObject.FindAllById<TextSceneObject>("multiplier_text");
			_formulaTexts = _sceneObject.FindAllById<TextSceneObject>("formula_text");
			_freespinTexts = _sceneObject.FindAllById<TextSceneObject>("freespin_text");

			if (_startButton != null)
			{
				_startButton.Clicked += HidePopup;
			}
		}

		public EnchantedOzStartFreeSpinPopup WithParams(int minigameId, bool isAdditional = false)
		{
			_isAdditional = isAdditional;

			string popupId;
			// Additional awards use the "more" show state and first awards use "start_show";
			// HidePopup makes the same choice for the hide state.
			var transitionEventId = _isAdditional ? "more" : "start_show";
			switch (minigameId)
			{
				case 1:
					popupId = "witch";
					break;
				case 2:
					popupId = "emerald";
					transitionEventId = ""; // no transition for emerald popup
					break;
				case 3:
					popupId = "wizard";
					break;
				// Minigame 13 reuses the wizard theme of minigame 3, and any id other than 1, 2, 3
				// or 13 throws.
				case 13:
					popupId = "wizard";
					break;
				default:
					throw new ArgumentOutOfRangeException("Minigame ID is invalid.");
			}
			_currentPopupTheme = _sceneObject.FindById<SceneObject>(popupId);
			_startButton = _currentPopupTheme.FindByType<Button>().FirstOrDefault();
			if (_startButton != null)
			{
				_startButton.Clicked += HidePopup;
			}
			// The root state machine gets the theme id as its event, then the theme's own machine
			// gets the show event unless the emerald case cleared it.
			_sceneObject.PostStateMachineEvent(popupId);
			if (transitionEventId != "")
			{
				_currentPopupTheme.PostStateMachineEvent(transitionEventId);
			}

			// Additional popups close themselves when the show state's enter action finishes,
			// without waiting for a click; emerald never takes this path because its event is
			// empty.
			if (_isAdditional && transitionEventId != "")
			{
				var state = _currentPopupTheme.StateMachine.FindStateById<Evtero.States.State>(FastString.Make(transitionEventId));
				state.EnterAction.Done += OnDone;
			}

			return this;
		}

		public EnchantedOzStartFreeSpinPopup WithFreespinCount(int count)
		{
			SetMultipleTextboxesText(_freespinTexts, "{0}", count);
			return this;
		}

		public EnchantedOzStartFreeSpinPopup WithMultiplier(int multiplier)
		{
			SetMultipleTextboxesText(_multiplierTexts, "X{0}", multiplier);
			return this;
		}
		public EnchantedOzStartFreeSpinPopup WithTotalWin(double totalWin)
		{
			SetMultipleTextboxesText(_totalWinTexts, "{0}", totalWin.ToCommaSeparatedStringWithFractional());
			return this;
		}

		public EnchantedOzStartFreeSpinPopup WithFormula(string formula)
		{
			SetMultipleTextboxesText(_formulaTexts, "{0}", formula);
			return this;
		}

		private void HidePopup()
		{
			// With no state machine or no hide state there is nothing to play, so the popup closes
			// at once.
			if (_currentPopupTheme.StateMachine == null)
			{
				OnDone();
				return;
			}
			var transitionEventId = _isAdditional ? "more_hide" : "start_hide";
			var transitionState = _currentPopupTheme.StateMachine.FindStateById<Evtero.States.State>(FastString.Make(transitionEventId));
			if (transitionState == null)
			{
				OnDone();
				return;
			}
			// OnDone is attached before the event is posted, so the close waits on the hide
			// state's enter action.
			transitionState.EnterAction.Done += OnDone;
			_currentPopupTheme.PostStateMachineEvent(transitionEventId);
		}

		private void SetMultipleTextboxesText(IEnumerable<TextSceneObject> texts, string format, object value)
		{
			foreach (var text in texts)
			{
				// For example, format "X{0}" with multiplier 3 writes "X3" into each text.
				text.Text = string.Format(format, value);
			}
		}

		private void OnDone()
		{
			DoClose(Unit.Nothing);
		}
	}
}
