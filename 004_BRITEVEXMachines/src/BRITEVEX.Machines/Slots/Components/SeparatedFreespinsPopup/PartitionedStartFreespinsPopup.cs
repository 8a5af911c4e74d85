/*
 * Popup that announces the start of free spins. It moves the root node's state machine to a "show"
 * state, writes the spin count into every text node with the freespin id, and closes with
 * SharingPopupResult.Close. It closes either when a start button is pressed, after the "default"
 * state is entered, or on its own once the "show" state is entered, for an additional popup or one
 * with no buttons. The show state may be entered before OnShow runs, so _opened and
 * _shownBeforeOpened hold back the close until the popup is shown. OnDone turns the background
 * sound off before closing.
 */
using System;
using System.Collections.Generic;
using Evtero.Content;
using Evtero.Events;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.CommonViews.Contracts;
using BRITEVEX.Machines.UI;

namespace BRITEVEX.Machines.Slots.Components.SeparatedFreespinsPopup
{
	// scene path chosen: no file of the sources gives it
	[MachinesSceneResource("slot/popups/freespins/start/scene.object")]
	public class PartitionedStartFreespinsPopup : PopupV3<SharingPopupResult>
	{
		private const string HideStateName = "default";
		private const string ShowStateName = "show";

		private readonly ControlNode _root;
		private readonly ControlNode _soundBg;
		private readonly List<AbstractNode> _freespinTexts;
		private readonly List<ButtonNode> _startButtons;
		private bool _opened;
		/// <summary>
		/// Set when the show state was entered before OnShow; OnShow then closes the popup at once.
		/// </summary>
		private bool _shownBeforeOpened;

		public PartitionedStartFreespinsPopup(ContainerNode node, IHierarchicContentManager contentManager)
			: base(node, contentManager)
		{
			_root = _sceneObject as ControlNode;
			_soundBg = _sceneObject.BfSearch<ControlNode>("sound_bg");
			_startButtons = _sceneObject.FindAllById<ButtonNode>("btn_start");
			_freespinTexts = _sceneObject.FindAllById<AbstractNode>("txt_freeSpins");

			foreach (var button in _startButtons)
			{
				button.Clicked += HidePopup;
			}
		}

		public virtual PartitionedStartFreespinsPopup IsAdditional(bool isAdditional)
		{
			// With no start button, nothing else would ever close the popup, so it closes itself
			// after the show state is entered.
			if (isAdditional || _startButtons.Count == 0)
			{
				var showState = FindState(ShowStateName);
				if (showState != null)
				{
					Action stateDone = null;
					stateDone = () =>
					{
						// The handler unsubscribes itself, so a later re-entry of the state does
						// not close the popup a second time.
						showState.Entered -= stateDone;
						if (_opened)
							OnDone();
						else
							_shownBeforeOpened = true;
					};
					showState.Entered += stateDone;
				}
			}

			SendState(ShowStateName);

			return this;
		}

		public virtual PartitionedStartFreespinsPopup WithFreespinCount(int count)
		{
			_freespinTexts.ChangeText(count);
			return this;
		}

		public virtual PartitionedStartFreespinsPopup WithBgSound(bool turnBgMusic = true)
		{
			if (turnBgMusic && _soundBg != null)
			{
				_soundBg.PostStateMachineEvent("play");
			}
			return this;
		}

		public virtual void BgSoundOff()
		{
			if (_soundBg != null)
			{
				_soundBg.PostStateMachineEvent("off");
			}
		}

		public override void OnShow()
		{
			base.OnShow();
			_opened = true;
			if (_shownBeforeOpened)
			{
				_shownBeforeOpened = false;
				OnDone();
			}
		}

		protected void OnDone()
		{
			BgSoundOff();
			DoClose(SharingPopupResult.Close);
		}

		private void HidePopup()
		{
			var hideState = FindState(HideStateName);
			// With no hide state there is nothing to wait for, so the popup closes at once.
			if (hideState == null)
			{
				OnDone();
				return;
			}

			Action stateDone = null;
			stateDone = () =>
			{
				hideState.Entered -= stateDone;
				OnDone();
			};
			hideState.Entered += stateDone;

			SendState(HideStateName);
		}

		private Evtero.Fsm.AbstractState FindState(string id)
		{
			return _root != null && _root.StateMachine != null ? _root.StateMachine.FindStateById(id) : null;
		}

		private void SendState(string id)
		{
			if (_root != null && _root.StateMachine != null)
			{
				_root.StateMachine.SendEvent(new ParamEvent<string>(id));
			}
		}

		protected override void Dispose(bool disposing)
		{
			foreach (var button in _startButtons)
			{
				button.Clicked -= HidePopup;
			}

			base.Dispose(disposing);

			if (disposing)
			{
				ContentManager.UnloadHierarchy();
			}
		}
	}
}
