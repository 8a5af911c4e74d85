/*
 * Runs bonus and scatter mini-games on top of the slot scene. Registered game sets are wrapped in
 * containers, and a start event picks the matching container. A controller is then built over a
 * new holder node on the FeatureTopMost scene. The controller's result is awaited in the
 * background. When it completes, the controller is removed and the holder is detached or its fade
 * behavior disposed; bonus wins are also written into the current response and announced through
 * the slot event dispatcher. A NoResponseException sends the player back to the progressive lobby.
 * The obsolete picker base class instead tracks a started/finished state and resource loading for
 * subclasses driven by state events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ApiCommunication.PlatformSpecifics;
using ApiCommunication.Utils;
using Autofac;
using Core;
using Core.Controllers.Infra.Events;
using Core.Events;
using Core.Model;
using Facebook.Utility;
using Evtero;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using Evtero.Utils;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Utils;
using SYDENOR.Common.View;
using SYDENOR.Common.Model.Game;
using BRITEVEX.AnimationBuilder.Contracts;
using BRITEVEX.AnimationBuilder.Contracts.ResourceProvider;
using BRITEVEX.AnimationBuilder.Implementation.ActionFactories;
using BRITEVEX.AnimationBuilder.Implementation.ResourceProviders;
using ContentSystem.Resources;
using ContentSystem.Scenes;
using BRITEVEX.Boosters.API.Components;
using BRITEVEX.Contracts.Arena;
using BRITEVEX.Machines.Controllers;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.Slots.Animations.Events;
using BRITEVEX.Machines.Slots.Animations.SpinningForStopping;
using BRITEVEX.Machines.Slots.Components.SectorWheelRewardActionPerformer;
using BRITEVEX.Machines.Slots.Games.Common.Commands;
using BRITEVEX.Machines.Slots.Games.Common.AnimationPlayer;
using BRITEVEX.Machines.Slots.Games.Common.MiniGame.Bonus;
using BRITEVEX.Machines.Slots.Games.Common.MiniGame.Scatter;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Events;
using BRITEVEX.Machines.Slots.Reels;
using BRITEVEX.Machines.Slots.Stops;
using BRITEVEX.MinigameCore.Contracts;
using BRITEVEX.MinigameCore.Controller;
using BRITEVEX.MinigameCore.Dto;
using BRITEVEX.MinigameCore.Implementation;
using BRITEVEX.Promotions.Components;
using BRITEVEX.SlotEventDispatcher.EventData;
using XLog;
using StartMiniGameEvent = BRITEVEX.Machines.Slots.Games.Common.MiniGame.Bonus.StartMiniGameEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.MiniGame
{
	/// <summary>
	/// Hosts registered bonus and scatter mini-game sets and starts a controller for one of them
	/// when its start event arrives.
	/// </summary>
	public class MiniGameComponent : SlotComponentBase
	{
		/// <summary>
		/// When set, the holder's X position follows half of the viewport offset published by the
		/// event aggregator.
		/// </summary>
		public bool NeedCorrectContainerPosition;
		/// <summary>
		/// When set, the holder is shown through a fade showing behavior instead of being added to
		/// FeatureTopMost directly.
		/// </summary>
		public bool NeedUseShadowBehavior;

		static readonly Logger Log = LogManager.Default.GetLogger("MiniGameComponent");

		readonly IGameApi _gameApi;
		readonly IExecutionStrategies _executionStrategies;
		readonly MachinesExecutionStrategies _machinesExecutionStrategies;
		readonly MachinesEventAggregator _eventAggregator;
		readonly SceneFactory _sceneFactory;
		readonly BRITEVEX.AnimationPlayer.Contracts.IChannelControllable _animationPlayer;
		readonly IPositionOnReelsProvider _positionOnReelsProvider;
		readonly IReelEngine _reelEngine;

		/// <summary>
		/// Only one holder is tracked: each new controller replaces it, and it is null after
		/// release.
		/// </summary>
		ContainerNode _minigameHolder;
		/// <summary>
		/// Last reported viewport offset, kept so a holder created later gets the same correction.
		/// </summary>
		float _offset;

		readonly List<IMiniGameContainer<CommonResponse, CommonResponse>> _bonusContainers;
		readonly List<IMiniGameContainer<Networking.Model.SpinMiniGameWinResponse, Networking.Model.SpinMiniGameWinResponse>> _scatterContainers;

		/// <summary>
		/// Read only in OnInitialize, so AddSectorWheelConfiguration must be called before
		/// initialization to have any effect.
		/// </summary>
		private IDictionary<string, ISectorWheelRotationAnimationFactory> _sectorWheelRotationAnimationProviders;
		/// <summary>
		/// Handle returned when the holder is shown with the fade behavior; disposed and cleared
		/// when the mini-game ends.
		/// </summary>
		private IDisposable _showingBehaviorDisposable;

		public MiniGameComponent(IGameApi gameApi, AnimationPlayerComponent animationPlayerComponent, IExecutionStrategies executionStrategies, MachinesExecutionStrategies machinesExecutionStrategies, MachinesEventAggregator eventAggregator, MachinesResourceFactory resourceFactory, IMultiPathResolver multiPathResolver, IReelEngine reelEngine, IPositionOnReelsProvider positionOnReelsProvider, IControllerFactory controllerContext)
		{
			_animationPlayer = animationPlayerComponent.AnimationPlayer;
			_gameApi = gameApi;
			_executionStrategies = executionStrategies;
			_machinesExecutionStrategies = machinesExecutionStrategies;
			_eventAggregator = eventAggregator;
			_sceneFactory = new MultiPathSceneFactory(resourceFactory, multiPathResolver);
			_positionOnReelsProvider = positionOnReelsProvider;
			_reelEngine = reelEngine;

			_bonusContainers = new List<IMiniGameContainer<CommonResponse, CommonResponse>>();
			_scatterContainers = new List<IMiniGameContainer<Networking.Model.SpinMiniGameWinResponse, Networking.Model.SpinMiniGameWinResponse>>();
		}

		/// <summary>
		/// Builds one action factory provider, with cached and validated resource providers for
		/// ReelScene and FeatureTopMost, and shares it with every container registered so far;
		/// containers added after initialization never receive it.
		/// </summary>
		protected override void OnInitialize()
		{
			var actionFactoryProvider = new ExtendedActionFactoryContainerProvider(
				new List<IResourceProvider>
				{
					new ResourceProviderWithCache(
						new ResourceProviderWithValidation(
							new ResourceProvider("ReelScene", Scenes.ReelScene)
						)
					),
					new ResourceProviderWithCache(
						new ResourceProviderWithValidation(
							new ResourceProvider("FeatureTopMost", Scenes.FeatureTopMost)
						)
					)
				},
				GameEnvironment.SlotEventDispatcher,
				_positionOnReelsProvider,
				_reelEngine,
			    _sectorWheelRotationAnimationProviders);

			foreach (var miniGameContainer in _bonusContainers)
			{
				miniGameContainer.SetActionFactoryContainerProvider(actionFactoryProvider);
			}
			foreach (var miniGameContainer in _scatterContainers)
			{
				miniGameContainer.SetActionFactoryContainerProvider(actionFactoryProvider);
			}

			if (NeedCorrectContainerPosition)
			{
			    // The replaying subscription delivers the current offset at once, and the
			    // subscription ends with DisposeToken.
			    _eventAggregator.ViewPortOffset.SubscribeWithReplayWithCancellation(ViewPortOffsetChanged, DisposeToken);
			}
		}

	    public void AddSectorWheelConfiguration(IDictionary<string, ISectorWheelRotationAnimationFactory> sectorWheelRotationAnimationProviders)
	    {
	        _sectorWheelRotationAnimationProviders = sectorWheelRotationAnimationProviders;
	    }

	    /// <summary>
	    /// Ids must be unique within the bonus list; a duplicate throws InvalidOperationException.
	    /// The same id may still be registered as a scatter.
	    /// </summary>
	    public void AddBonus<TStartModel, TClickModel>(IMinigameSet<CommonResponse, CommonResponse, TStartModel, TClickModel> gameSet)
			where TStartModel : MiniGameStartModel
			where TClickModel : MiniGameClickModel
		{
			if (_bonusContainers.Exists(gameContainer => gameContainer.MiniGameId == gameSet.MiniGameId))
			{
				throw new InvalidOperationException(string.Format("There is already bonus minigame set with id '{0}'", gameSet.MiniGameId));
			}

			_bonusContainers.Add(new MiniGameContainer<CommonResponse, CommonResponse, TStartModel, TClickModel>(gameSet, null));
		}

		public void AddScatter<TStartModel, TClickModel>(IMinigameSet<Networking.Model.SpinMiniGameWinResponse, Networking.Model.SpinMiniGameWinResponse, TStartModel, TClickModel> gameSet)
			where TStartModel : MiniGameStartModel
			where TClickModel : MiniGameClickModel
		{
			if (_scatterContainers.Exists(gameContainer => gameContainer.MiniGameId == gameSet.MiniGameId))
			{
				throw new InvalidOperationException(string.Format("There is already scatter minigame set with id '{0}'", gameSet.MiniGameId));
			}

			_scatterContainers.Add(new MiniGameContainer<Networking.Model.SpinMiniGameWinResponse, Networking.Model.SpinMiniGameWinResponse, TStartModel, TClickModel>(gameSet, null));
		}

		/// <summary>
		/// Creates a new holder, wraps the API in a validating decorator bound to StopToken,
		/// attaches the holder to the scene, initializes the controller and registers it with the
		/// component.
		/// </summary>
		MiniGameController<TStartResponse, TClickResponse> CreateAndAddController<TStartResponse, TClickResponse>
			(IMiniGameContainer<TStartResponse, TClickResponse> container, IMiniGameApi<TStartResponse, TClickResponse> api)
		{
			_minigameHolder = new ContainerNode(Scenes.FeatureTopMost.Game);
			var controller = new MiniGameController<TStartResponse, TClickResponse>
				(_sceneFactory, new MiniGameApiWithValidation<TStartResponse, TClickResponse>(api, _executionStrategies, _machinesExecutionStrategies, ViewContext, StopToken), _animationPlayer, container);

			// The holder is attached to the scene either by the fade behavior or by direct
			// AddChild, never both.
			if (NeedUseShadowBehavior)
			{
				InitializeShadowBehavior();
			}
			else
			{
				Scenes.FeatureTopMost.AddChild(_minigameHolder);	
			}
			
			// The canvas is set before Initialize so the controller builds its view inside the
			// holder.
			controller.SetCanvas(_minigameHolder);
			controller.Initialize();

			// Applies the stored offset at once rather than waiting for the next offset change.
			UpdateHolderPosition();

			AddController(controller);
			return controller;
		}

		/// <summary>
		/// Runs in the background after HandleEvent returns. Only NoResponseException is caught. A
		/// cancelled result removes the controller without a reward and without releasing the
		/// holder.
		/// </summary>
		async void RunBonusController(int minigameId, MiniGameController<CommonResponse, CommonResponse> controller)
		{
			OperationResult<CommonResponse> minigameResult;
			try
			{
				minigameResult = await controller.Result;
			}
			catch (NoResponseException e)
			{
				Log.Error(string.Format("Service unavailable for MiniGame with id '{0}'", minigameId), e);
				RemoveBonusController(controller);
				ReturnToLobby();
				return;
			}

			if (minigameResult.IsCancelled)
			{
				RemoveBonusController(controller);
				return;
			}

			// The result and ended events carry the same total win and win type; the ended event
			// is also given a true flag.
			var responseWinType = minigameResult.Result.GetWinType();
			var bonusResult = new BonusGameResultEvent(minigameId, minigameResult.Result.totalWin, responseWinType, minigameResult.Result, null, StopToken);
			var endedEvent = new BonusGameEndedEvent(minigameId, minigameResult.Result.totalWin, responseWinType, minigameResult.Result, null, StopToken, true);
			RemoveController(controller);

			// The win is written into the current response before any dispatch, so listeners see
			// the modified response.
			ResponseModifier.Modify(CurrentResponse, new ModifyResponseDto {ModifyWinAmountData = new ModifyWinAmount(bonusResult.WinAmount)});
			GameEnvironment.SlotEventDispatcher.Dispatch(new SlotStateBaseEvent("MiniGameCoreEndedEventId", CurrentResponse, null, new DoubleEventData(bonusResult.WinAmount)));

			GameEnvironment.SlotEventDispatcher.Dispatch(bonusResult);
			GameEnvironment.SlotEventDispatcher.Dispatch(endedEvent);

			// Same teardown as ReleaseMinigameHolder, run after the events have been dispatched.
			if (NeedUseShadowBehavior)
			{
				_showingBehaviorDisposable.DisposeIfNotNull();
				_showingBehaviorDisposable = null;
			}
			else
			{
				Scenes.FeatureTopMost.RemoveChild(_minigameHolder, ComponentRemoveMode.Dispose);	
			}
			_minigameHolder.Dispose();
			_minigameHolder = null;
		}

		/// <summary>
		/// The scatter result is awaited but not inspected, so success and cancellation get the
		/// same cleanup.
		/// </summary>
		async void RunScatterController(int minigameId, MiniGameController<Networking.Model.SpinMiniGameWinResponse, Networking.Model.SpinMiniGameWinResponse> controller)
		{
			try
			{
				await controller.Result;
			}
			catch (NoResponseException e)
			{
				Log.Error(string.Format("Service unavailable for MiniGame with id '{0}'", minigameId), e);
				RemoveController(controller);
				ReleaseMinigameHolder();
				ReturnToLobby();
				return;
			}

			RemoveController(controller);
			ReleaseMinigameHolder();
		}

		void RemoveBonusController(MiniGameController<CommonResponse, CommonResponse> controller)
		{
			RemoveController(controller);
		}

		/// <summary>
		/// Undoes whichever attach path CreateAndAddController used, then disposes the holder and
		/// clears the field.
		/// </summary>
		void ReleaseMinigameHolder()
		{
			if (NeedUseShadowBehavior)
			{
				_showingBehaviorDisposable.DisposeIfNotNull();
				_showingBehaviorDisposable = null;
			}
			else
			{
				Scenes.FeatureTopMost.RemoveChild(_minigameHolder, ComponentRemoveMode.Dispose);
			}
			_minigameHolder.Dispose();
			_minigameHolder = null;
		}

		void ReturnToLobby()
		{
			new BackToLobbyCommand(GameEnvironment.SlotEventDispatcher, ArenaDestination.ProgressiveLobby).Execute();
		}

		/// <summary>
		/// A StartMiniGameEvent with an unregistered bonus id throws. A MinigameStartedEvent with
		/// an unregistered scatter id goes to the base handler.
		/// </summary>
		protected override bool HandleEvent(IEvent e)
		{
			if (e is StartMiniGameEvent)
			{
				var minigameId = ((StartMiniGameEvent)e).MinigameId;

				if (!_bonusContainers.Exists(container => container.MiniGameId == minigameId))
				{
					throw new InvalidOperationException(string.Format("MiniGame id is running using new flow but no GameSet with id ({0}) is registered.", minigameId));
				}

				var api = new MiniGameBonusApi(_gameApi, GameId, minigameId);
				var container = _bonusContainers.First(i => i.MiniGameId == minigameId);
				var controller = CreateAndAddController(container, api);

				// This call is not awaited, so handling continues to the state-event check below
				// and then to the base handler.
				RunBonusController(minigameId, controller);
			}

			var stateEvent = e as SlotStateBaseEvent;
			if (stateEvent != null && stateEvent.Id.Equals("MinigameStartedEvent"))
			{
				// The event data is cast directly, so data of another type throws
				// InvalidCastException.
				var minigameId = ((IntEventData)stateEvent.Data).Value;

				if (!_scatterContainers.Exists(container => container.MiniGameId == minigameId))
				{
					return base.HandleEvent(e);
				}

				var controller = CreateAndAddController(_scatterContainers.First(container => container.MiniGameId == minigameId), new MiniGameScatterApi(_gameApi, GameId));
				RunScatterController(minigameId, controller);

				// A scatter mini-game that has been started is not passed on to the base handler.
				return false;
			}

			return base.HandleEvent(e);
		}

		void ViewPortOffsetChanged(float offset)
		{
			_offset = offset;
			UpdateHolderPosition();
		}

		/// <summary>
		/// Example: an offset of 200 sets PositionX to 100. Nothing happens without the flag or
		/// while no holder exists.
		/// </summary>
		void UpdateHolderPosition()
		{
			if (NeedCorrectContainerPosition && _minigameHolder != null)
			{
				_minigameHolder.TransformModel.PositionX = _offset / 2f;	
			}
		}

		/// <summary>
		/// Fades the FeatureTopMost scene with a coefficient of 0.8 while showing the holder.
		/// </summary>
		void InitializeShadowBehavior()
		{
			var fadeBehavior = ShowingBehaviorHelper.ConfigureFade(
										ShowingBehaviors<AbstractNode>.FadeShowingBehavior(),
										s => s.FadeCoefficient = 0.8f);

			_showingBehaviorDisposable = fadeBehavior.Show(Scenes.FeatureTopMost, _minigameHolder);
		}
	}

	/// <summary>
	/// Lets subclasses run picker mini-games whose ids are in MiniGameIds, with start/finish state
	/// and resource load tracking.
	/// </summary>
	[Obsolete("Use PickerMiniGameSetComponent")]
	public abstract class PickerMiniGameComponentBase : SlotComponentBase
	{
		static readonly Logger Log = LogManager.Default.GetLogger("PickerMiniGameComponentBase");

		protected readonly Random GameRandom;
		protected readonly ScatterMinigameRequestorComponent ScatterMinigameRequestor;
		protected readonly IOverlayFactory OverlayFactory;
		protected readonly ICustomCheatGroup CustomCheat;
		PickerMiniGameResourceState _miniGameResourceState;

		protected abstract string MiniGameName { get; }
		/// <summary>
		/// Ids compared against CurrentResponse.MinigameId on both the started and the ended state
		/// events.
		/// </summary>
		protected abstract int[] MiniGameIds { get; }
		protected PickerMiniGameState MiniGameState { get; private set; }

		protected PickerMiniGameComponentBase(Game game, ScatterMinigameRequestorComponent scatterMinigameRequestor, IOverlayFactory overlayFactory)
		{
			GameRandom = game.Random;
			ScatterMinigameRequestor = scatterMinigameRequestor;
			OverlayFactory = overlayFactory;
			CustomCheat = CustomCheatGroupFactory.CreateCheatGroup();
		}

		/// <summary>
		/// Start and end events for this component's ids are consumed and return false. Other
		/// events reach the custom cheat group first and then the base handler.
		/// </summary>
		protected override bool HandleEvent(IEvent e)
		{
			var stateEvent = e as SlotStateBaseEvent;
			if (stateEvent != null)
			{
				if (stateEvent.Id.Equals("MinigameStartedEvent")
					&& Array.IndexOf(MiniGameIds, stateEvent.CurrentResponse.MinigameId) > -1)
				{
					StartMiniGame(stateEvent.CurrentResponse, stateEvent.PreviousResponse);

					return false;
				}
				if (stateEvent.Id.Equals("MinigameEndedEvent")
					&& Array.IndexOf(MiniGameIds, stateEvent.CurrentResponse.MinigameId) > -1)
				{
					MiniGameExited();

					return false;
				}
			}

			CustomCheat.HandleEvent(e);

			return base.HandleEvent(e);
		}

		protected override void OnDispose()
		{
			RemoveResources();
			base.OnDispose();
		}

		protected bool AreResourcesAlive()
		{
			return _miniGameResourceState == PickerMiniGameResourceState.ResourceLoaded;
		}

		/// <summary>
		/// A second start while Started throws. Otherwise the steps run in order: precondition
		/// hook, resource loading, then the start hook.
		/// </summary>
		protected void StartMiniGame(SpinResponseEx currentResponse, SpinResponseEx previousRespons)
		{
			if (MiniGameState == PickerMiniGameState.Started)
			{
				throw new InvalidOperationException("Mini game is already started.");
			}

			MiniGameState = PickerMiniGameState.Started;

			PreConditionalStartMiniGame(currentResponse, previousRespons);
			LoadResources();
			OnStartMiniGame(currentResponse, previousRespons);
		}

		/// <summary>
		/// Can be called more than once: the end hook and resource removal run only on the first
		/// call after a start.
		/// </summary>
		protected void MiniGameExited()
		{
			if (MiniGameState != PickerMiniGameState.Finished)
			{
				MiniGameState = PickerMiniGameState.Finished;
				OnEndMiniGame();
				RemoveResources();
			}
		}

		protected abstract void OnStartMiniGame(SpinResponseEx currentResponse, SpinResponseEx previousRespons);

		/// <summary>
		/// Clears the scatter flag on the state machine's current response before resuming it.
		/// </summary>
		protected void DoFinishMiniGame()
		{
			StateMachine.Scatter.CurrentResponse.IsScatter = false;
			StateMachine.Resume();
		}

		protected virtual void OnEndMiniGame()
		{
		}

		/// <summary>
		/// The active cheat is read and reset at once, so it applies only to this one request.
		/// </summary>
		protected Task<Networking.Model.SpinMiniGameWinResponse> SendRequest(int itemId, Func<Networking.Model.SpinMiniGameWinResponse, double> scatterWinSource)
		{
			var cheat = CustomCheat.GetActiveCheat();
			CustomCheat.Reset();

			return ScatterMinigameRequestor.DoRequest(itemId, scatterWinSource, cheat);
		}

		protected virtual void PreConditionalStartMiniGame(SpinResponseEx currentResponse, SpinResponseEx previousRespons)
		{
		}

		protected virtual void OnLoadResources()
		{
		}

		protected virtual void OnRemoveResources()
		{
		}

		/// <summary>
		/// Because of the Conditional attribute, calls compile away unless DEV_BUILD is defined.
		/// The data dump is added only when trace logging is enabled.
		/// </summary>
		[System.Diagnostics.Conditional("DEV_BUILD")]
		protected void WriteToLog(string logText, object data = null)
		{
			if (Log.IsEnabled(LogLevel.Trace))
			{
				Log.Trace(LogCategory.Machine, MiniGameName + logText + (data != null ? $", Data: {Environment.NewLine}{ObjectDumper.Dump(data)}" : string.Empty));
			}
			else
			{
				Log.Debug(LogCategory.Machine, MiniGameName + logText);
			}
		}

		void LoadResources()
		{
			OnLoadResources();
			_miniGameResourceState = PickerMiniGameResourceState.ResourceLoaded;
		}

		/// <summary>
		/// Guarded by the loaded state, so OnRemoveResources runs at most once per load, whether
		/// from exit or from dispose.
		/// </summary>
		void RemoveResources()
		{
			if (_miniGameResourceState == PickerMiniGameResourceState.ResourceLoaded)
			{
				OnRemoveResources();
				_miniGameResourceState = PickerMiniGameResourceState.ResourceUnloaded;
			}
		}

		/// <summary>
		/// Stops the anticipator on every reel index from 0 to ReelCount - 1.
		/// </summary>
		protected void TurnOffAnticipators()
		{
			for (var i = 0; i < GameEnvironment.ReelEngine.ReelConfig.ReelCount; ++i)
			{
				var anticipatorActivatorParameters = new global::ReelsEngine.ReelActivatorParameters(i, -1, -1, 0);
				GameEnvironment.AnticipatorActivator.Stop(anticipatorActivatorParameters);
			}
		}

		protected virtual void OnButtonTouch(WidgetNode button, Evtero.Events.AbstractTouchEvent e)
		{
		}

		protected virtual void OnButtonTouch(ContainerNode button, Evtero.Events.AbstractTouchEvent e)
		{
		}

		protected void ModifyResponseAfterMiniGame(SpinResponseEx response, ModifyResponseDto modifyResponseDto)
		{
		    ResponseModifier.Modify(response, modifyResponseDto);
		}
	}
}
