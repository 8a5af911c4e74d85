/*
 * Builds the scatter-pay presentation for this slot game as one switchable action sequence. Its
 * main branch flies the win amount from the wheel holder to the bottom panel win field. Its skip
 * branch snaps the same objects to their end positions. CreatePopup creates the popup once, shows
 * it over a fade covering the left half of the screen, and keeps it until the finishing action of
 * either branch calls RemoveFeature, which also resets the feature switcher. Both branches share
 * the popup and the two anchors set up in BulidScatterPayAnimation, so that method must run before
 * either sequence plays.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using Autofac;
using Evtero;
using Evtero.Actions;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Scene;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.UI.Controls;
using SYDENOR.Common.Screen;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Controls;
using SYDENOR.Common.UI.Description;
using SYDENOR.Common.UI.Description.Model;
using SYDENOR.Common.UI.Enumerables;
using SYDENOR.Common.UI.Events;
using SYDENOR.Common.UI.Model;
using SYDENOR.Common.UI.Model.Controls;
using SYDENOR.Common.UI.Model.Controls.Properties;
using SYDENOR.Common.UI.Model.Enumerables;
using SYDENOR.Common.UI.Model.Namings;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Actions.SkipAnimationComponents;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.Slots.Components.Cheating;
using BRITEVEX.Machines.Slots.Components.CoinsFlyAnimationComponents;
using BRITEVEX.Machines.Slots.Components.CvViewComponents;
using BRITEVEX.Machines.Slots.Components.ExternalGameEvents;
using BRITEVEX.Machines.Slots.Components.Navigation.Components;
using BRITEVEX.Machines.Slots.Components.SlotComponentHelperComponents;
using BRITEVEX.Machines.Slots.Components.SlotComponentHelperComponents.Helpers;
using BRITEVEX.Machines.Slots.Components.SlotHotKeyGatewayComponents;
using BRITEVEX.Machines.Slots.Components.SpinGameplayComponents;
using BRITEVEX.Machines.Slots.Games.Common.Actions;
using BRITEVEX.Machines.Slots.Games.Common.Plans;
using BRITEVEX.Machines.Slots.Games.Game339.Popups;
using BRITEVEX.Machines.Slots.Model;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;
using BRITEVEX.Machines.UI.Popups;
using BRITEVEX.Machines.UI.Screens;
using BRITEVEX.Machines.UI.UserInterfaceControlStateComponents;
using BRITEVEX.Machines.UI.UserInterfaceControlStateComponents.Containers;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Machines.Slots.Games.Game339
{
	/// <summary>
	/// Total-win presenter whose OnEndSpins has an empty body and does not call the base, so no
	/// base-class work runs at the end of spins for this game.
	/// </summary>
	internal class RiverBoatShowTotalWinInfoPresenter : ShowTotalWinInfoPresenter
	{
		public RiverBoatShowTotalWinInfoPresenter(ITotalWinInfoBlock infoBlock, IReelStateProvider reelStateProvider, IFramePulse framePulse, BetManager betManager)
			: base(infoBlock, reelStateProvider, framePulse, betManager)
		{
		}

		protected override void OnEndSpins()
		{
		}
	}

	public class RiverBoatScatterPayComponent : SlotComponentBase
	{
		/// <summary>
		/// Duration used for both the move and the shrink in GetFlyAction, so the flyer reaches its
		/// anchor as it reaches its final scale.
		/// </summary>
		private const int FlyTime = 500;

		/// <summary>
		/// Fraction of the win field width added to its position to place the splash anchor; the
		/// 4:3 value below is used instead when ScreenController reports Aspect4X3.
		/// </summary>
		private const float NormalTargetShiftMultiplierX = 0.93f;
		private const float IPadTargetShiftMultiplierX = 0.8f;
		/// <summary>
		/// Fraction of the win field height added vertically to the splash anchor, whatever the
		/// aspect ratio.
		/// </summary>
		private const float TargetShiftMultiplierY = 0.5f;
		/// <summary>
		/// Scale the flying win text shrinks to and the scale the splash coins are set to when they
		/// appear.
		/// </summary>
		private const float FinishingFlyerScale = 0.5f;

		private readonly MachinesUIFactory _uiFactory;
		private readonly RiverFeatureSwitcherComponent _featureSwitcher;
		private readonly RiverBoatScatterBottomPanelComponent _bottomPanelComponent;
		private readonly MachinesEventAggregator _eventAggregator;
		private readonly WheelOfFeaturesComponent _wheelOfFeaturesComponent;
		private readonly RiverBoatPopupRootComponent _riverBoatPopupRootComponent;
		private readonly ScreenController _screenController;

		/// <summary>
		/// Null whenever no popup is live; RemovePopup sets it back to null so the next build
		/// creates a fresh popup.
		/// </summary>
		private RiverBoatScatterPayPopup _popupScene;
		private SceneObject _wheelHolder;
		private Vector2D _targetShift;
		private float _currentTargetShiftX;
		private RiverBoatShowingBehaviour _riverBoatShowingBehaviour;
		private FadeSceneObject _fadeSceneObject;
		/// <summary>
		/// Handle returned by the showing behaviour's Show call; RemovePopup disposes it together
		/// with the popup.
		/// </summary>
		private IDisposable _disposable;

		public RiverBoatScatterPayComponent(
			MachinesUIFactory uiFactory,
			RiverFeatureSwitcherComponent featureSwitcher,
			RiverBoatScatterBottomPanelComponent scatterBottomPanelComponent,
			MachinesEventAggregator eventAggregator,
			WheelOfFeaturesComponent wheelOfFeaturesComponent,
			RiverBoatPopupRootComponent riverBoatPopupRootComponent, 
			ScreenController screenController)
		{
			_uiFactory = uiFactory;
			_featureSwitcher = featureSwitcher;
			_popupScene = null;
			_bottomPanelComponent = scatterBottomPanelComponent;
			_wheelOfFeaturesComponent = wheelOfFeaturesComponent;
			_riverBoatPopupRootComponent = riverBoatPopupRootComponent;
			_screenController = screenController;
			_eventAggregator = eventAggregator;
		}

		protected override void OnInitialize()
		{
			// Looked up once at initialization; it is both the fly origin and the object switched
			// between its "play" and "default" states, so later steps assume it was found.
			_wheelHolder = GameEnvironment.RootScene.FindById<SceneObject>(FastString.Get("wheel_holder"));

			SetViewContext(GameViewContext);

			base.OnInitialize();
		}

		/// <summary>
		/// Returns the live popup, or builds one and starts showing it; repeated calls before
		/// RemovePopup reuse the same popup and showing rather than stacking new ones.
		/// </summary>
		private UIControl CreatePopup()
		{
			if (_popupScene == null)
			{
				_popupScene = _uiFactory.CreateAndInitialize<RiverBoatScatterPayPopup>(ResourceManager);
				_riverBoatShowingBehaviour = new RiverBoatShowingBehaviour();
				_fadeSceneObject = new FadeSceneObject(_riverBoatPopupRootComponent.PopupsScene.Game, _riverBoatPopupRootComponent.PopupsScene.ContentManager, 0);
				var rect = _riverBoatPopupRootComponent.PopupsScene.Game.GraphicsDevice.CoordinateSystem;
				// Fade covers the left half of the device coordinate system: for a 1920 by 1080
				// system it is 960 wide and 1080 high, starting at the left edge.
				_fadeSceneObject.Rectangle = new RectangleF(rect.Left, rect.Top, rect.Width / 2f, rect.Height);
				_disposable = _riverBoatShowingBehaviour.Show(_riverBoatPopupRootComponent.PopupsScene, _popupScene, _fadeSceneObject);
			}

			return _popupScene;
		}

		/// <summary>
		/// Disposes the popup and the showing handle and nulls both, which is what lets CreatePopup
		/// build again on the next scatter pay.
		/// </summary>
		private void RemovePopup()
		{
			_popupScene.DisposeIfNotNull();
			_popupScene = null;
			_disposable.DisposeIfNotNull();
			_disposable = null;
		}

		/// <summary>
		/// Clears the chosen feature type before the popup is removed; both branches run this
		/// through GetFinishPopupAction as one of their last steps.
		/// </summary>
		private void RemoveFeature()
		{
			_featureSwitcher.ResetFeatureType();
			RemovePopup();
		}

		/// <summary>
		/// Returns a sequence over a switchable source with two branches keyed by MAIN_SEQUENCE and
		/// SKIP_SEQUENCE, starting on the main one. The popup text and both anchors are prepared
		/// here, before any action runs.
		/// </summary>
		public SourceSequenceAction BulidScatterPayAnimation()
		{
			// If no popup is available, callers still get a playable sequence, made of one main
			// branch holding an empty action.
			if (CreatePopup() == null)
			{
				var buffer = new SwitchableSourceItem(RiverActionPlanBuilder.MAIN_SEQUENCE,
					new EmptyAction());

				return new SourceSequenceAction(new SwitchableActionSource(RiverActionPlanBuilder.MAIN_SEQUENCE, buffer));
			}


			var winValueAnimation = Scenes.BottomPanelScene.ById<SceneObject>(FastString.Get("WinValueTxt"));
			// The amount is written before any animation starts, so the flying text already shows
			// it.
			_popupScene.ScatterWin.ChangeText(_featureSwitcher.ScatterPayWinAmount);

			var flyFrom = _wheelHolder;
			var flyTo = winValueAnimation;
			// World parameters are computed now against the popups scene and again when the
			// position action runs.
			flyFrom.Model.CalculateWorldParams(_riverBoatPopupRootComponent.PopupsScene.Model);

			// Both anchors are added as siblings of the win field, so their positions are in the
			// same coordinates as its position.
			var anchorDigitsForSplash = new SceneObject(flyTo.Game, null);
			var anchorDigitsForFlyer = new SceneObject(flyTo.Game, null);
			flyTo.SceneParent.AddChild(anchorDigitsForSplash);
			flyTo.SceneParent.AddChild(anchorDigitsForFlyer);

			if (_screenController.ScreenRatio == AspectRatio.Aspect4X3)
			{
				_currentTargetShiftX = IPadTargetShiftMultiplierX;
			}
			else
			{
				_currentTargetShiftX = NormalTargetShiftMultiplierX;
			}

			// Example: a 200 by 40 win field on a non-4:3 screen gives a shift of (186, 20), so
			// the splash anchor sits at the field position plus (186, 20).
			_targetShift = new Vector2D(flyTo.Model.Size.Width * _currentTargetShiftX, flyTo.Model.Size.Height * TargetShiftMultiplierY);
			anchorDigitsForSplash.Model.Position = flyTo.Model.Position + _targetShift;

			var winText = _popupScene.ScatterWin.FindById<SceneObject>(FastString.Get("txt_win"));
			// The flyer anchor is moved back by a tenth of the txt_win width and half its height:
			// for txt_win 300 by 80 that is (30, 40) left of and above the splash anchor.
			anchorDigitsForFlyer.Model.Position = anchorDigitsForSplash.Model.Position - new Vector2D(winText.Model.Size.Width * 0.2f * 0.5f, winText.Model.Size.Height * 0.5f);

			SwitchableSourceItem playSkipItem1 = new SwitchableSourceItem(RiverActionPlanBuilder.MAIN_SEQUENCE, BuildMainScatterPayAnimation(flyFrom, anchorDigitsForSplash, anchorDigitsForFlyer));
			var playSkipItem2 = new SwitchableSourceItem(SkipAnimationComponent.SKIP_SEQUENCE, BuildSkipScatterPayAnimation(flyFrom, anchorDigitsForSplash, anchorDigitsForFlyer));

			// The first item's id is the initial selection, so the main branch plays unless the
			// source is switched to the skip id.
			var switchableActionSource = new SwitchableActionSource(playSkipItem1.Id, playSkipItem1, playSkipItem2);
			return new SourceSequenceAction(switchableActionSource);
		}

		/// <summary>
		/// All actions are built up front, so state durations from FindStateDuration are read now,
		/// not at play time. The skip button is enabled from before positioning until the coin
		/// splash and total-win update finish, and it is disabled before the steps that hide the
		/// diamond, restore the wheel and remove the popup. The bottom panel is disabled first and
		/// re-enabled last.
		/// </summary>
		private List<AbstractIntervalAction> BuildMainScatterPayAnimation(SceneObject flyFrom, SceneObject anchorDigitsForSplash, SceneObject anchorDigitsForFlyer)
		{
			var positionCalculationAction = GetPositionCalculationAction(flyFrom);
			var hideWheelPrizeSectorAction = HideWheelPrizeSectorAction();

			var showDiamondAction = GetShowDiamondAction();
			var winStartAction = GetWinStartAction();
			var winStaticAction = GetWinStaticFlyingAction();
			var soundFlyPlayAction = GetSoundFlyPlayAction();
			var flyAction = GetFlyAction(anchorDigitsForFlyer);
			var soundFlyOffAction = GetSoundFlyOffAction();
			var splashCoinsAction = GetSplashCoinsAction(anchorDigitsForSplash);
			var scatterWinDefaultAction = GetScatterWinDefaultAction();
			var hideDiamondAction = GetHideDiamondAction();
			var showWheelPrizeSectorAction = ShowWheelPrizeSectorAction();
			var showWinAmountAction = GetShowWinAmountAction();
			var finishPopupAction = GetFinishPopupAction();

			var result = new List<AbstractIntervalAction>();
			result.Add(new FuncAction(() => { _eventAggregator.DisableBottomPanel.OnNext(Unit.Nothing); }));

			result.Add(new FuncAction(() => { _bottomPanelComponent.SkipButtonPresenter.Enable(); }));
			result.Add(positionCalculationAction);
			result.Add(hideWheelPrizeSectorAction);

			result.Add(showDiamondAction);
			result.Add(winStartAction);
			result.Add(winStaticAction);
			result.Add(soundFlyPlayAction);
			result.Add(flyAction);
			result.Add(soundFlyOffAction);
			result.Add(scatterWinDefaultAction);

			// The coin splash and the bottom panel total-win update start together.
			var actionsInParallel = new ParallelAction(splashCoinsAction, showWinAmountAction);
			result.Add(actionsInParallel);

			result.Add(new FuncAction(() => { _bottomPanelComponent.SkipButtonPresenter.DisableSkip(); }));

			var actionsInParallelToFinish = new ParallelAction(hideDiamondAction, showWheelPrizeSectorAction);
			result.Add(actionsInParallelToFinish);
			result.Add(finishPopupAction);

			result.Add(new FuncAction(() => { _eventAggregator.EnableBottomPanel.OnNext(Unit.Nothing); }));
			return result;
		}

		/// <summary>
		/// Receives the wheel holder as diamondAnchor and the splash anchor as coinsAnchor. It
		/// restarts the three popup state machines so they resume from wherever the main branch
		/// stopped, sets the diamond static, snaps the pieces into place, and then runs the start,
		/// amount and splash steps together before running the closing steps together.
		/// </summary>
		private List<AbstractIntervalAction> BuildSkipScatterPayAnimation(SceneObject diamondAnchor, SceneObject coinsAnchor, SceneObject anchorDigitsForFlyer)
		{
			var winStartAction = GetWinStartAction();
			var diamondStaticAction = GetDiamondStaticAction();
			var soundFlyOffAction = GetSoundFlyOffAction();
			var scatterWinDefaultAction = GetScatterWinDefaultAction();
			var hideDiamondAction = GetHideDiamondAction();
			var splashCoinsAction = GetSplashCoinsAction(coinsAnchor);
			var showWheelPrizeSectorAction = ShowWheelPrizeSectorAction();
			var showWinAmountAction = GetShowWinAmountAction();
			var finishPopupAction = GetFinishPopupAction();

			var result = new List<AbstractIntervalAction>();
			result.Add(new FuncAction(() => { _popupScene.ScatterWin.StateMachine.Restart(); }));
			result.Add(new FuncAction(() => { _popupScene.ScatterDiamond.StateMachine.Restart(); }));
			result.Add(new FuncAction(() => { _popupScene.SplashCoins.StateMachine.Restart(); }));
			result.Add(diamondStaticAction);
			// The win text goes to the wheel holder's position and the coins go to the splash
			// anchor.
			result.Add(GetSkippingPositionCalculationAction(_popupScene.SplashCoins,
				_popupScene.ScatterWin,
				coinsAnchor,
				diamondAnchor));

			result.Add(new ParallelAction(winStartAction, showWinAmountAction, splashCoinsAction));
			var actionsInParallel = new ParallelAction(soundFlyOffAction, scatterWinDefaultAction, hideDiamondAction, showWheelPrizeSectorAction);
			result.Add(actionsInParallel);

			result.Add(finishPopupAction);
			result.Add(new FuncAction(() => { _bottomPanelComponent.SkipButtonPresenter.DisableSkip(); }));
			// Re-enables the bottom panel, as the main branch does, so either path leaves it
			// enabled.
			result.Add(new FuncAction(() => { _eventAggregator.EnableBottomPanel.OnNext(Unit.Nothing); }));

			return result;
		}

		private AbstractIntervalAction GetDiamondStaticAction()
		{
			var diamondStaticAction = new FuncAction(() => { _popupScene.ScatterDiamond.PostStateMachineEvent(FastString.Get("static")); });
			diamondStaticAction.Id = FastString.Get("staticDiamondAction");

			return diamondStaticAction;
		}

		/// <summary>
		/// When run, recomputes both anchors' world positions from their parents and resets both
		/// animations to scale 1, undoing any shrink from a partly played fly. It then converts
		/// each anchor's world position into the local space of that animation's parent.
		/// </summary>
		private AbstractIntervalAction GetSkippingPositionCalculationAction(SceneObject coinsAnim, SceneObject scatterWinAnim, SceneObject coinsAnimAnchor, SceneObject scatterWinAnimAnchor)
		{
			var changingSizeAction = new FuncAction(() =>
			{
				coinsAnimAnchor.Model.CalculateWorldParams(coinsAnimAnchor.SceneParent.Model);
				scatterWinAnimAnchor.Model.CalculateWorldParams(scatterWinAnimAnchor.SceneParent.Model);

				coinsAnim.Model.Scale = new Vector2D(1.0f, 1.0f);
				scatterWinAnim.Model.Scale = new Vector2D(1.0f, 1.0f);

				coinsAnim.Model.Position = coinsAnim.SceneParent.TransformWorldToLocal(coinsAnimAnchor.Model.WorldPosition);
				scatterWinAnim.Model.Position = scatterWinAnim.SceneParent.TransformWorldToLocal(scatterWinAnimAnchor.Model.WorldPosition);
			});
			changingSizeAction.Id = FastString.Get("skippingPositionCalculationAction");

			return changingSizeAction;
		}

		/// <summary>
		/// When run, sets the coins to the finishing scale, places them at the target's world
		/// position in the coins' parent space and posts "show". The action then waits for the
		/// "show" state's duration, read when this method is called.
		/// </summary>
		private AbstractIntervalAction GetSplashCoinsAction(SceneObject flyTo)
		{
			var showAction = new FuncAction(() =>
			{
				_popupScene.SplashCoins.Model.Scale = new Vector2D(FinishingFlyerScale, FinishingFlyerScale);
				flyTo.Model.CalculateWorldParams(flyTo.SceneParent.Model);
				_popupScene.SplashCoins.Model.Position = _popupScene.SplashCoins.SceneParent.TransformWorldToLocal(flyTo.Model.WorldPosition);
				_popupScene.SplashCoins.PostStateMachineEvent(FastString.Get("show"));
			},
				false);

			var waitAction = new EmptyAction().WithDuration(_popupScene.SplashCoins.FindStateDuration(FastString.Get("show")));
			var sequenceAction = new SequenceAction(showAction, waitAction);
			sequenceAction.Id = FastString.Get("splashCoinsAction");

			return sequenceAction;
		}

		/// <summary>
		/// Places both the diamond and the win text at the wheel holder's world position, converted
		/// into popups scene local space when the action runs rather than when it is built.
		/// </summary>
		private AbstractIntervalAction GetPositionCalculationAction(SceneObject flyFrom)
		{
			var from = flyFrom;
			var changingSizeAction = new FuncAction(() =>
			{
				from.Model.CalculateWorldParams(_riverBoatPopupRootComponent.PopupsScene.Model);
				_popupScene.ScatterDiamond.Model.Position = _riverBoatPopupRootComponent.PopupsScene.TransformWorldToLocal(from.Model.WorldPosition);
				_popupScene.ScatterWin.Model.Position = _riverBoatPopupRootComponent.PopupsScene.TransformWorldToLocal(from.Model.WorldPosition);
			});
			changingSizeAction.Id = FastString.Get("positionCalculationAction");

			return changingSizeAction;
		}

		/// <summary>
		/// Used only by the main branch; it pairs hiding the prize sector with the wheel holder's
		/// "play" state.
		/// </summary>
		private AbstractIntervalAction HideWheelPrizeSectorAction()
		{
			var changingSizeAction = new FuncAction(() =>
			{
				_wheelOfFeaturesComponent.HideWheelPrizeSector();
				_wheelHolder.PostStateMachineEvent(FastString.Get("play"));
			});
			changingSizeAction.Id = FastString.Get("hideWheelPrizeSectorAction");

			return changingSizeAction;
		}

		/// <summary>
		/// Used by both branches to undo the hide: the sector is shown again and the wheel holder
		/// returns to "default".
		/// </summary>
		private AbstractIntervalAction ShowWheelPrizeSectorAction()
		{
			var changingSizeAction = new FuncAction(() =>
			{
				_wheelOfFeaturesComponent.ShowWheelPrizeSector();
				_wheelHolder.PostStateMachineEvent(FastString.Get("default"));
			});
			changingSizeAction.Id = FastString.Get("showWheelPrizeSectorAction");

			return changingSizeAction;
		}

		/// <summary>
		/// The wait lasts as long as the diamond's "show" state, so the win start begins only after
		/// the diamond intro.
		/// </summary>
		private AbstractIntervalAction GetShowDiamondAction()
		{
			var showAction = new FuncAction(() => { _popupScene.ScatterDiamond.PostStateMachineEvent(FastString.Get("show")); }, false);

			var waitAction = new EmptyAction().WithDuration(_popupScene.ScatterDiamond.FindStateDuration(FastString.Get("show")));
			var sequenceAction = new SequenceAction(showAction, waitAction);
			sequenceAction.Id = FastString.Get("showDiamondAction");

			return sequenceAction;
		}

		private AbstractIntervalAction GetHideDiamondAction()
		{
			var hideDiamondAction = new FuncAction(() => { _popupScene.ScatterDiamond.PostStateMachineEvent(FastString.Get("default")); });
			hideDiamondAction.Id = FastString.Get("hideDiamondAction");

			return hideDiamondAction;
		}

		/// <summary>
		/// The same pattern as the diamond show: post "win_start", then wait for that state's
		/// duration.
		/// </summary>
		private AbstractIntervalAction GetWinStartAction()
		{
			var showAction = new FuncAction(() => { _popupScene.ScatterWin.PostStateMachineEvent(FastString.Get("win_start")); }, false);

			var waitAction = new EmptyAction().WithDuration(_popupScene.ScatterWin.FindStateDuration(FastString.Get("win_start")));
			var sequenceAction = new SequenceAction(showAction, waitAction);
			sequenceAction.Id = FastString.Get("winStartAction");

			return sequenceAction;
		}

		/// <summary>
		/// Switches to the flying state with no wait, right before the flight starts.
		/// </summary>
		private AbstractIntervalAction GetWinStaticFlyingAction()
		{
			var winStaticFlyingAction = new FuncAction(() => { _popupScene.ScatterWin.PostStateMachineEvent(FastString.Get("win_static_flying")); }, false);
			winStaticFlyingAction.Id = FastString.Get("winStaticFlyingAction");

			return winStaticFlyingAction;
		}

		private AbstractIntervalAction GetSoundFlyPlayAction()
		{
			var soundFlyPlayAction = new FuncAction(() => { _popupScene.SoundFlyEfect.PostStateMachineEvent(FastString.Get("play")); }, false);
			soundFlyPlayAction.Id = FastString.Get("soundFlyPlayAction");

			return soundFlyPlayAction;
		}

		private AbstractIntervalAction GetSoundFlyOffAction()
		{
			var soundFlyOffAction = new FuncAction(() => { _popupScene.SoundFlyEfect.PostStateMachineEvent(FastString.Get("off")); });
			soundFlyOffAction.Id = FastString.Get("soundFlyOffAction");

			return soundFlyOffAction;
		}

		private AbstractIntervalAction GetScatterWinDefaultAction()
		{
			var scatterWinDefaultAction = new FuncAction(() => { _popupScene.ScatterWin.PostStateMachineEvent(FastString.Get("default")); });
			scatterWinDefaultAction.Id = FastString.Get("scatterWinDefaultAction");

			return scatterWinDefaultAction;
		}

		private AbstractIntervalAction GetShowWinAmountAction()
		{
			// Reads ScatterPayWinAmount when the action runs, not when it is built.
			var showWinAmountAction = new FuncAction(() => { _bottomPanelComponent.SetTotalWin(_featureSwitcher.ScatterPayWinAmount); });
			showWinAmountAction.Id = FastString.Get("showWinAmountAction");

			return showWinAmountAction;
		}

		private AbstractIntervalAction GetFinishPopupAction()
		{
			var removePopupAction = new FuncAction(() => { RemoveFeature(); });
			removePopupAction.Id = FastString.Get("finishPopupAction");

			return removePopupAction;
		}

		/// <summary>
		/// Starts a shrink to the finishing scale in parallel with the move toward the anchor; both
		/// use FlyTime, so the text arrives at half size.
		/// </summary>
		private AbstractIntervalAction GetFlyAction(SceneObject anchorDigits)
		{
			var moveAction = _popupScene.ScatterWin.GetMoveAction(anchorDigits, FlyTime, null);
			AbstractIntervalAction action = new ParallelAction(new FuncAction(() => { _popupScene.ScatterWin.ScaleTo(new Vector2D(FinishingFlyerScale, FinishingFlyerScale), FlyTime); }),
				moveAction);
			action.Id = FastString.Get("flyAction");

			return action;
		}
	}
}
