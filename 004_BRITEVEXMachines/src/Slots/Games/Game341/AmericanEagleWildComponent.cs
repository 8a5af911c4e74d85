/*
 * Game 341's wild presentation, supplied as timed actions for a caller to sequence.
 * GetBigPopupAction lazily creates the popup scene for WildAnimationType and returns a sequence.
 * The sequence waits 1000, stops anticipators and their sounds on the replacing-icon reels, and
 * disables the bottom panel. It then shows the popup and its sound for the popup's "on" duration
 * and turns both off. Last, it re-enables the panel and removes and disposes the popup. The
 * sticky-wild methods wrap StickyIconsAnimator calls in FuncActions, so nothing happens until the
 * returned action runs.
 */
using Evtero;
using Evtero.Ext;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common.StickyIcons;
using BRITEVEX.Machines.UI;
using ReelsEngine;
using BRITEVEX.Machines.Controllers.Common;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Components.Animations.Controllers;
using Evtero.Actions;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Sounds;
using BRITEVEX.Machines.Slots.Components.StickIcons;
using BRITEVEX.Machines.Slots.BoomArmy;
using System.Collections.Generic;
using Evtero.SceneV2.Controls;
using Evtero.SceneV2.Enums;
using Evtero.SceneV2.Structure;

namespace BRITEVEX.Machines.Slots.Games.Game341 {
	public class AmericanEagleWildComponent : SlotComponentBase {
		/// <summary>
		/// Only Big and BigGold select a popup scene in CreatePopup.
		/// </summary>
		public WildAnimationType WildAnimationType;
		private Evtero.Scene.SceneObject _popupHolder;
private readonly UI.MachinesUIFactory _uiFactory;
private readonly MachinesEventAggregator _eventAggregator;
private AmericanEagleWildPopupBase _popupScene;
private StickyIconsAnimator _stickyIconsAnimator;
		public AmericanEagleWildComponent(UI.MachinesUIFactory uiFactory, MachinesEventAggregator eventAggregator) {
			_uiFactory = uiFactory;
			_eventAggregator = eventAggregator;
		}
		protected override void OnInitialize() {
			Init();
			base.OnInitialize();
		}
		private void Init() {
			_stickyIconsAnimator = new StickyIconsAnimator(GameEnvironment.ReelEngine, null);
			// Popups are attached as children of the "icons_holder" scene object.
			_popupHolder = GameEnvironment.RootScene.FindById<Evtero.Scene.SceneObject>("icons_holder");
			SetViewContext(GameViewContext);
		}
		private void CreatePopup() {
			// An existing popup is reused, so a second call before RemovePopup shares the same
			// scene.
			if (_popupScene != null) {
				return;
			}
			switch (WildAnimationType) {
			case WildAnimationType.Big:
				_popupScene = _uiFactory.CreateAndInitialize<AmericanEagleWildPopup>(ResourceManager);
				break;
			case WildAnimationType.BigGold:
				_popupScene = _uiFactory.CreateAndInitialize<AmericanEagleGoldWildPopup>(ResourceManager);
				break;
			}
			_popupHolder.AddChild(_popupScene);
		}
		private void RemovePopup() {
			if (_popupScene != null) {
				_popupHolder.RemoveChild(_popupScene);
			}
			// The popup is detached before it is disposed, and the field is cleared so the next
			// GetBigPopupAction builds a fresh one.
			_popupScene.DisposeIfNotNull();
			_popupScene = null;
		}
		public AbstractIntervalAction GetBigPopupAction() {
			// The popup must exist before the sequence is built, because the "on" state duration
			// is read while the sequence is being constructed, not when it runs.
			CreatePopup();
			return new Evtero.Actions.SequenceAction(
				new EmptyAction().WithDuration(1000),
				GetAnticipationStopAction(),
				new FuncAction(() => _eventAggregator.DisableBottomPanel.OnNext(Unit.Nothing)),
				new FuncAction(() => {
					_popupScene.SoundBg.PostStateMachineEvent("on");
					_popupScene.BigPopup.PostStateMachineEvent("on");
				}),
				new EmptyAction().WithDuration(_popupScene.BigPopup.FindStateDuration("on")),
				new FuncAction(() => {
					_popupScene.BigPopup.PostStateMachineEvent("off");
					_popupScene.SoundBg.PostStateMachineEvent("off");
				}),
				new FuncAction(() => {
					_eventAggregator.EnableBottomPanel.OnNext(Unit.Nothing);
					RemovePopup();
				}));
		}
		public AbstractIntervalAction SetStickyWild(int reel, int line, int iconIndex, Evtero.FastString animationName) {
			return new Evtero.Actions.FuncAction(() => { _stickyIconsAnimator.StickOnAnimation(reel, line, iconIndex, animationName); });
		}
		public AbstractIntervalAction RemoveStickyWild() {
			// Removes the animations for the fixed list containing 17 and 18.
			return new Evtero.Actions.FuncAction(() => _stickyIconsAnimator.RemoveAnimations(new List<int> { 17, 18 }));
		}
		public AbstractIntervalAction StopStickyWildAnimation(int reel, int line, int iconIndex, Evtero.FastString animationName) {
			return new Evtero.Actions.FuncAction(() => _stickyIconsAnimator.StopAnimation(reel, line, iconIndex, animationName));
		}
		private AbstractIntervalAction GetAnticipationStopAction() {
			return new Evtero.Actions.FuncAction(() => {
				// Goes through each reel index in ReplacingIconReels and each value listed for
				// that reel. It stops the anticipator and, if one exists, the anticipator sound
				// for that reel and value.
				for (var reel = 0; reel < AmericanEagleConstants.ReplacingIconReels.Count; reel++) {
					for (int i = 0; i < AmericanEagleConstants.ReplacingIconReels[reel].Length; i++) {
						GameEnvironment.AnticipatorActivator.Stop(new ReelActivatorParameters(reel, AmericanEagleConstants.ReplacingIconReels[reel][i], -1, AmericanEagleConstants.ReplacingIconReels[reel][i]));
						var sound = GameEnvironment.RegularSpinSoundModel.GetAnticipatorSound(reel, AmericanEagleConstants.ReplacingIconReels[reel][i]);
						if (sound != null) {
							sound.Stop();
						}
					}
				}
			});
		}
	}
}
