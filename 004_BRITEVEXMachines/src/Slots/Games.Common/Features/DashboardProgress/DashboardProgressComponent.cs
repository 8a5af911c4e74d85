/*
 * Drives the bonus progress info panel and its map button across the slot's spin, autospin,
 * free-spin and bonus states. SetResourcePath and SetContainer must both be called before
 * initialization, because OnInitialize builds the resource from the path and hands the container a
 * FeatureContext. A click on the button, or any screen touch while the panel is open, toggles the
 * panel through OnClick. Show and hide are animated in a temporary channel, and the flags are
 * updated only when the animation completes. State-machine and autospin events switch the button
 * between "up", "dis" and "hide". Each switch also attaches or detaches the click handler, so a
 * disabled button never reacts.
 */
using System;
using System.Collections.Generic;
using Core.Controllers.Infra.Events;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Components;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using BRITEVEX.AnimationActions;
using BRITEVEX.AnimationActions.StateMachine;
using BRITEVEX.AnimationPlayer.Contracts;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.AnimationPlayer;
using BRITEVEX.Machines.Slots.Games.Common.Features.BaseFeatureContainerElements.Core;
using BRITEVEX.Machines.Slots.Games.Common.Features.BaseFeatureContainerElements.Core.Abstracts;
using BRITEVEX.Machines.Slots.Games.Common.TouchHandlers;
using BRITEVEX.SlotEventDispatcher;
using SpinResponse = BRITEVEX.Machines.Networking.Model.SpinResponseEx;
using SYDENOR.Common;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.NumbersDrawing;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Networking.Infos;
using Evtero;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.DashboardProgress
{
	public class DashboardProgressComponent : FeatureSlotComponentBase
	{
		private readonly Game _game;
		private readonly MachinesEventAggregator _machinesEventAggregator;
		private readonly IChannelControllable _animationPlayer;
		private IContainer _container;
		/// <summary>
		/// True from the end of the show animation until the end of the hide animation.
		/// </summary>
		private bool _isProgressInfoOpened;
		/// <summary>
		/// Set on click and cleared only in the completion step of the show or hide sequence, so
		/// clicks during an animation are ignored.
		/// </summary>
		private bool _animationInProcess;
		private ButtonNode _infoBonusProgressButtonV3;
		private ITouchOutsideAllowedAreasHandler _touchHandler;
		private string _path;
		private bool _processingSpin = false;
		/// <summary>
		/// While set, TryEnableBonusInfoButton leaves the button alone. ShowBonusInfoButton and
		/// UnlockEnableButton do not check it.
		/// </summary>
		private bool _mustBeLock = false;

		public DashboardProgressComponent(Game game, MachinesEventAggregator machinesEventAggregator, AnimationPlayerComponent animationPlayerComponent,
										  ReelEngineComponent reelEngineComponent, ArtEngineComponent artMainEngine = null) : base(reelEngineComponent,
		                                                                                                                            artMainEngine)
		{
			_game = game;
			_machinesEventAggregator = machinesEventAggregator;
			_isProgressInfoOpened = false;
			_animationInProcess = false;
			_animationPlayer = animationPlayerComponent.AnimationPlayer;
		}

        public void SetResourcePath(string resourcePath)
        {
            // Rejects null, empty and whitespace-only paths, because OnInitialize uses the path as
            // both the resource key and the scene to create.
            if (string.IsNullOrWhiteSpace(resourcePath))
                throw new ArgumentException("Path can't be null or empty");
            _path = resourcePath;
        }

		public void SetContainer(IContainer container)
		{
            if (container == null)
                throw new ArgumentNullException($"'{nameof(container)}' can't be null!");
			_container = container;
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();

			// Depends on a node named "btn_map" somewhere under the root scene.
			_infoBonusProgressButtonV3 = GameEnvironment.RootScene.BfSearch<ButtonNode>("btn_map");
			// The handler covers the whole popups screen, but it is subscribed only while the
			// panel is open, so an outside touch closes the panel.
			_touchHandler = TouchOutsideAllowedAreasHandler.CreateAllScreenTouchHandler(_game, Scenes.PopupsScene);

			Resources.Build(_path, () => SceneFactory.CreateAndInitialize<ContainerNode>(_path));
			var dictionary = new Dictionary<string, AbstractNode>();
			// These keys are the ones DashboardProgressActionSourceBase reads when it builds the
			// show and hide sequences.
			dictionary.Add("FeatureResource", Resources.Get(_path));
			dictionary.Add("FeatureTopMost", Scenes.FeatureTopMost);
			_container.SetFeatureContext(new FeatureContext(dictionary, GameEnvironment.SlotEventDispatcher, null, null));
		}

		protected override void OnStart()
		{
			base.OnStart();
			// Handlers are attached after base start and detached in OnStop before base stop,
			// mirroring each other one for one.
			SubscribeBtn();
			_touchHandler.Touched += OnClick;
			GameEnvironment.SlotState.StartAutospins += TryDisableBonusInfoButton;
			GameEnvironment.SlotState.StopAutospins += TryEnableBonusInfoButton;
			StateMachine.BeginMakeRequest.Entering += TryDisableBonusInfoButton;
			StateMachine.Scatter.Entering += TryDisableBonusInfoButton;
			// OnStopExited is the point where the button can become clickable again after a spin.
			StateMachine.Stop.Exited += OnStopExited;
			StateMachine.BeginFreeSpins.Entering += HideBonusInfoButton;
			StateMachine.FreeSpinRecovery.Entering += HideBonusInfoButton;
			StateMachine.EndFreeSpinToIdle.Finished += ShowBonusInfoButton;
			StateMachine.Bonus.Exited += ShowBonusInfoButton;
		}

		protected override void OnStop()
		{
			UnsubscribeBtn();
			_touchHandler.Touched -= OnClick;
			GameEnvironment.SlotState.StartAutospins -= TryDisableBonusInfoButton;
			GameEnvironment.SlotState.StopAutospins -= TryEnableBonusInfoButton;
			StateMachine.BeginMakeRequest.Entering -= TryDisableBonusInfoButton;
			StateMachine.Scatter.Entering -= TryDisableBonusInfoButton;
			StateMachine.Stop.Exited -= OnStopExited;
			StateMachine.BeginFreeSpins.Entering -= HideBonusInfoButton;
			StateMachine.FreeSpinRecovery.Entering -= HideBonusInfoButton;
			StateMachine.EndFreeSpinToIdle.Finished -= ShowBonusInfoButton;
			StateMachine.Bonus.Exited -= ShowBonusInfoButton;
			base.OnStop();
		}

		protected override bool HandleEvent(IEvent e)
		{
			// These ids are the events dispatched at the start of the show sequence and the end of
			// the hide sequence. Both are handled here and not passed on to the base.
			if (SimpleEventWithId.IsSimpleEvent(e, "DisableBottomPanelEvent"))
			{
				_machinesEventAggregator.DisableBottomPanel.Raise();
				_machinesEventAggregator.DisableCheatArea.Raise();
				return false;
			}

			if (SimpleEventWithId.IsSimpleEvent(e, "EnableBottomPanelEvent"))
			{
				_machinesEventAggregator.EnableBottomPanel.Raise();
				_machinesEventAggregator.EnableChaetArea.Raise();
				return false;
			}

			return base.HandleEvent(e);
		}


		private void OnClick()
		{
			if (_animationInProcess)
				return;
			_animationInProcess = true;
			// Any other case, including a click on a closed panel while a spin is being processed,
			// takes the hide path.
			if (!_isProgressInfoOpened && !_processingSpin)
			{
				ShowBonusProgressInfo();
			}
			else
			{
				HideBonusProgressInfo();
			}
		}

		protected void ShowBonusProgressInfo(string animActionName = "Show Set")
		{
			// The container is rebuilt from the current response on every open, so the panel
			// always reflects the latest spin.
			_container.Build(CurrentResponse);
			Resources.Initialize();
			_animationPlayer.PlayInTemporaryChannel(new SeriesAction(new ChangeStateAction("dis", () => _infoBonusProgressButtonV3.StateMachine, false),
																	  _container.CreateAnimationById(animActionName),
																	  new FuncIntervalAction(delegate
																	  {
																		  // The completion step runs only after the show
																		  // animation ends. It is the point where the button
																		  // and outside touches are re-armed, and after it the
																		  // next click closes the panel.
																		  _isProgressInfoOpened = true;
																		  _animationInProcess = false;
																		  SubscribeBtn();
																		  _touchHandler.Subscribe();
																	  })));
		}

		protected void LockEnableButton()
		{
			_mustBeLock = true;
		}

		protected void UnlockEnableButton()
		{
			// Re-attaches the click handler without changing the button's visual state.
			_mustBeLock = false;
			SubscribeBtn();
		}

		private void HideBonusInfoButton()
		{
			UnsubscribeButton("hide");
		}

		private void ShowBonusInfoButton()
		{
			// During autospins the button is kept disabled, even at the points where it would
			// normally be shown.
			if (GameEnvironment.SlotState.IsAutospins)
				UnsubscribeButton("dis");
			else
				SubscribeButton("up");
		}

		private void TryDisableBonusInfoButton()
		{
			// In regular free spins these triggers leave the button as it is.
			if (!GameEnvironment.SlotState.IsRegularFreespins)
				UnsubscribeButton("dis");
		}

		private void OnStopExited()
		{
			_processingSpin = false;
			TryEnableBonusInfoButton();
		}

		private void TryEnableBonusInfoButton()
		{
			// Example: with autospins off, no regular free spins, a non-bonus current response and
			// no lock, the button goes to "up" and becomes clickable; any one of these conditions
			// failing leaves it unchanged.
			if (!GameEnvironment.SlotState.IsAutospins &&
				!GameEnvironment.SlotState.IsRegularFreespins &&
				!GameEnvironment.ResponseHolder.CurrentResponse.IsBonus &&
				!_mustBeLock
			)
			{
				SubscribeButton("up");
			}
		}

		private void SubscribeButton(string state)
		{
			// The state is set before subscribing, and UnsubscribeButton detaches before changing
			// state, so the handler is never attached while the button shows a disabled or hidden
			// state.
			_infoBonusProgressButtonV3.ToState(state);
			SubscribeBtn();
		}

		private void UnsubscribeButton(string state)
		{
			UnsubscribeBtn();
			_infoBonusProgressButtonV3.ToState(state);
		}

		private void InitResourceBtn()
		{
			_infoBonusProgressButtonV3 = (ButtonNode)GameEnvironment.RootScene.BfSearch("btn_map");
		}

		private void SubscribeBtn()
		{
			_infoBonusProgressButtonV3.Clicked += OnClick;
		}

		/// <summary>
		/// Hook for subclasses, run at the very end of the hide sequence after resources are
		/// deinitialized and the flags are reset.
		/// </summary>
		protected virtual void DoClose()
		{
		}

		protected void HideBonusProgressInfoImmediately()
		{
			// Runs the same animated hide sequence as a click, with no shortcut past the
			// animation.
			HideBonusProgressInfo();
		}
		private void HideBonusProgressInfo()
		{
			// Both input sources are detached first so no click or touch can start another toggle
			// mid-hide. This method does not re-attach the button; later state handlers do.
			UnsubscribeBtn();
			_touchHandler.Unsubscribe();
			_animationPlayer.PlayInTemporaryChannel(new SeriesAction(_container.CreateAnimationById("Hide Set"),
																	  new ParallelInterval(new ChangeStateAction("up", () => _infoBonusProgressButtonV3.StateMachine, false), new 
																	  FuncIntervalAction(delegate
																	  {
																		  // Runs in parallel with the button returning to
																		  // "up", after "Hide Set" has finished.
																		  Resources.Deinitialize();
																		  _isProgressInfoOpened = false;
																		  _animationInProcess = false;
																		  DoClose();
																	  }))));
		}

		private void UnsubscribeBtn()
		{
			_infoBonusProgressButtonV3.Clicked -= OnClick;
		}

		private Func<GameComponent> GetMainResource()
        {
			return () => SceneFactory.CreateAndInitialize<ContainerNode>(_path);
		}
	}
}
