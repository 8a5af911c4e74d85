/*
 * Runs a slot machine screen from data produced by the preloader. The public Params, GameId,
 * GameInfo and ContestId must be set before initialisation, since OnInitialize reads them.
 * OnInitialize builds a scene tree of canvases layered by CanvasType, adds a tournament controller
 * when that feature is on, then hands every slot component the shared scenes, environment and
 * resources before adding it as a child controller. OnStart subscribes lock handlers, loads
 * resources, starts components and the game state machine, and OnStop undoes this. Spin,
 * bonus-start and completion events arrive through HandleEvent, and a bonus start completes the
 * SlotResult task.
 */
using System;
using System.Threading.Tasks;
using Autofac;
using Evtero;
using Evtero.Scene;
using SYDENOR.Common.Controllers.Infra;
using Core.Controllers.Infra.Events;
using SYDENOR.Common.Screen;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Controllers.Popups;
using BRITEVEX.Machines.Controllers.PreloaderResults;
using BRITEVEX.Machines.Controllers.PreloaderStrategy;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.Slots;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.Slots.Config;
using BRITEVEX.Machines.Tournamania;
using BRITEVEX.Machines.Tournamania.Controllers;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Logging;

namespace BRITEVEX.Machines.Controllers
{
	public class SlotController : ControllerBase
	{
		#region Constructors
		public SlotController(ScreenController screenController, Game game, SlotFactory slotFactory,
			ControllerFactory controllerContext, IOverlayFactory loadingOverlayFactory,
			BetManager betManager, GameSession gameSession, MachinesViewContext.Factory viewContextFactory,
			MachinesEventAggregator machinesEventAggregator, RenvatraAnalytics analytics)

		{
			_screenController = screenController;
			_game = game;
			_slotFactory = slotFactory;
			_controllerContext = controllerContext;
			_loadingOverlayFactory = loadingOverlayFactory;
			_betManager = betManager;
			_gameSession = gameSession;
			_viewContextFactory = viewContextFactory;
			_machinesEventAggregator = machinesEventAggregator;
			_analytics = analytics;
		}

		public SlotController(ScreenController screenController, Game game, SlotFactory slotFactory,
			ControllerFactory controllerContext, IOverlayFactory loadingOverlayFactory,
			BetManager betManager, GameSession gameSession, MachinesViewContext.Factory viewContextFactory,
			MachinesEventAggregator machinesEventAggregator, RenvatraAnalytics analytics, MachinesUIFactory machinesUIFactory)
			: this(screenController, game, slotFactory, controllerContext, loadingOverlayFactory, betManager, gameSession,
				viewContextFactory, machinesEventAggregator, analytics)
		{
			// With the shorter constructor this stays null, and components receive a null
			// MachinesUIFactory.
			_machinesUIFactory = machinesUIFactory;
		}

		#endregion

		#region Fields
		private readonly ScreenController _screenController;
		private readonly Game _game;
		private readonly SlotFactory _slotFactory;
		private readonly ControllerFactory _controllerContext;
		private readonly IOverlayFactory _loadingOverlayFactory;
		private readonly BetManager _betManager;
		private readonly GameSession _gameSession;
		private readonly MachinesViewContext.Factory _viewContextFactory;
		private readonly MachinesEventAggregator _machinesEventAggregator;
		private readonly RenvatraAnalytics _analytics;
		private readonly MachinesUIFactory _machinesUIFactory;
		public SlotPreloaderResult Params;
		public int GameId;
		public GameModel GameInfo;
		public long ContestId;
		/// <summary>
		/// Created in OnStart and nulled after the first result, so SlotResult can only be read
		/// between OnStart and that result.
		/// </summary>
		private TaskCompletionSource<ResultBase> _slotResult;
		private SlotComponentBase[] _components;

		private SceneObject _gameView;
		private ReelsEngine.BaseGame.StateMachine.GameStateMachine<SpinResponseEx> _gameStateMachine;
		private MachinesViewContext _gameViewContext;
		private TournamaniaGameController _tournamaniaController;

		private SceneObject _contestView;
		private bool _isWideSlot;
		/// <summary>
		/// Guards OnComplete so the state machine and tickable object are disposed once, whether
		/// GameCompleteEvent or OnDispose arrives first.
		/// </summary>
		private bool _isCompleted;
		/// <summary>
		/// Hold and Release from both the game and global view contexts feed this single holder,
		/// which was built with OnContextLocked and OnContextUnlocked.
		/// </summary>
		private HoldAction _activeSceneHolder;
		private SceneObject _topMostView;

		public Task<ResultBase> SlotResult
		{
			get { return _slotResult.Task; }
		}

		/// <summary>
		/// Each value is cast straight to DrawOrder, so declaration order is the layering order
		/// (GameWrapper 0 up to Popups 6), and reordering members changes what draws over what.
		/// </summary>
		private enum CanvasType
		{
			// draw order
			GameWrapper,
			ReelContainer,
			Contest,
			BootomPanel,
			ContestTopMost,
			FeatureTopMost,
			Popups
		}

		/// <summary>
		/// Requires _gameView to exist already; the new canvas shares its Game and ContentManager
		/// and is attached as its child.
		/// </summary>
		private SceneObject CreateCanvasAndAddToHierarchy(CanvasType canvasType)
		{
			var obj = new SceneObject(_gameView.Game, _gameView.ContentManager)
			{
				DrawOrder = (int)canvasType
			};
			_gameView.AddChild(obj);
			return obj;
		}

		private SlotScenes _slotScenes;
		#endregion

		#region Overrides
		protected override void OnInitialize()
		{
			_slotScenes = new SlotScenes();
			_gameView = new SceneObject(_game);

			Params.GameEnvironment.TickableObject = new TickableObject(_game);

			var slotData = _slotFactory.GetSlotData(GameId);
			_components = slotData.SlotComponents;
			_isWideSlot = slotData.SlotParameters.IsWide;


			// Canvases are created in a different order from the enum, so layering comes from
			// DrawOrder alone. ReelScene sits inside ReelSceneContainer so that moving the
			// container shifts the reels.
			_slotScenes.ReelSceneContainer = CreateCanvasAndAddToHierarchy(CanvasType.ReelContainer);
			_slotScenes.ReelScene = new SceneObject(_game);
			_slotScenes.BottomPanelScene = CreateCanvasAndAddToHierarchy(CanvasType.BootomPanel);
			_slotScenes.PopupsScene = CreateCanvasAndAddToHierarchy(CanvasType.Popups);
			_slotScenes.FeatureTopMost = CreateCanvasAndAddToHierarchy(CanvasType.FeatureTopMost);
			_slotScenes.GameWrapperScene = CreateCanvasAndAddToHierarchy(CanvasType.GameWrapper);
			_slotScenes.ReelSceneContainer.AddChild(_slotScenes.ReelScene);
			Params.GameEnvironment.RootScene = _slotScenes.ReelScene;
			Params.GameEnvironment.SlotEventDispatcher = new EventDispatch.SlotEventDispatcher(this);

			_gameViewContext = _viewContextFactory(_slotScenes.PopupsScene);

			// Both contest canvases must exist before InitTournamaniaController, which passes
			// _topMostView and _contestView to the new controller.
			if (_gameSession.IsFeatureEnabled(GameFeature.Tournamania))
			{
				_contestView = CreateCanvasAndAddToHierarchy(CanvasType.Contest);
				_contestView.Id = "SlotController.ContestView";

				_topMostView = CreateCanvasAndAddToHierarchy(CanvasType.ContestTopMost);
				_topMostView.Id = "SlotController.TopMostView";

				_tournamaniaController = InitTournamaniaController();
				AddController(_tournamaniaController);
			}

			// Every property is assigned before Initialize so components can rely on them there;
			// GameId and ResourceId both receive Params.GameId.
			foreach (var component in _components)
			{
				component.Parent = this;
				component.GameId = Params.GameId;
				component.ResourceId = Params.GameId;
				component.ContestId = Params.ContestId;
				component.GameViewContext = _gameViewContext;
				component.GlobalViewContext = ViewContext;
				component.SetViewContext(component.GlobalViewContext);
				component.Scenes = _slotScenes;
				component.SetCanvas(_gameView);
				component.ResourceManager = Params.ResourceProvider;
				component.StartGameResponse = Params.Response;
				component.GameEnvironment = Params.GameEnvironment;
				component.MachinesUIFactory = _machinesUIFactory;
				component.Initialize();
			}
			// Read only after the component loop, from the GameEnvironment the components were
			// given.
			_gameStateMachine = Params.GameEnvironment.GameStateMachine;

			foreach (var component in _components)
				AddController(component);

			// Wrapping the reel engine in an updateable scene object under the root scene makes
			// the reels update as part of that scene.
			Params.GameEnvironment.RootScene.AddChild(
				new global::BRITEVEX.Machines.Slots.UpdatebleSceneObject(_game, new IUpdateable[] { Params.GameEnvironment.ReelEngine }));

			_activeSceneHolder = new HoldAction(OnContextLocked, OnContextUnlocked);
		}

		private void TournamaniaControllerOnOnStateChange(float width)
		{
			// Only narrow slots on screens wider than 4:3 are shifted. With width 200 the reel
			// container moves to x = 100, and the full width is published as the viewport offset.
			if (!_isWideSlot && _screenController.ScreenRatio.Ratio > AspectRatio.Aspect4X3.Ratio)
			{
				_slotScenes.ReelSceneContainer.Model.Position = new Vector2D(width / 2f, 0);
				_machinesEventAggregator.ViewPortOffset.OnNext(width);
			}
		}

		private TournamaniaGameController InitTournamaniaController()
		{
			return _controllerContext.CreateEx<TournamaniaGameController>()
				.Set(c => c.InfoRequestTask = Params.ContestInfoTask)
				.Set(c => c.GameId = GameId)
				.Set(c => c.GameInfo = BRITEVEX.Games.API.Model.GameModel.From(GameInfo))
				.Set(c => c.TopMostView = _topMostView)
				.Set(c => c.OnStateChange += TournamaniaControllerOnOnStateChange)
				.WithContext(ViewContext)
				.WithCanvas(_contestView)
				.Build();
		}

		private void OnActiveChanged(IUpdateable updateable)
		{
			// Inverse coupling: the tickable object runs only while the root scene is disabled.
			Params.GameEnvironment.TickableObject.Active = !updateable.Enabled;
		}

		protected override void OnStart()
		{
			// A fresh completion source on every start, since SetSlotResult nulls the previous
			// one.
			_slotResult = new TaskCompletionSource<ResultBase>();

			_gameViewContext.ContextLocked += _activeSceneHolder.Hold;
			_gameViewContext.ContextUnlocked += _activeSceneHolder.Release;

			((MachinesViewContext)ViewContext).ContextLocked += _activeSceneHolder.Hold;
			((MachinesViewContext)ViewContext).ContextUnlocked += _activeSceneHolder.Release;

			Params.GameEnvironment.RootScene.EnabledChanged += OnActiveChanged;

			// Resources are initialised before the view is attached and components start, and
			// OnStop unloads them only after detaching the view.
			Params.ResourceProvider.Initialize();
			Canvas.AddChild(_gameView);
			foreach (var component in _components)
				component.Start();

			// The start response is replayed only when the idle state holds no response yet, so a
			// later start keeps the current game state.
			if (_gameStateMachine.Idle.CurrentResponse == null)
				_gameStateMachine.DoStart(Params.Response);

			_analytics.LogEvent(() => new MachineLoadedEvent(GameId, Params.LoadingTime));
		}

		protected override void OnStop()
		{
			_gameViewContext.ContextLocked -= _activeSceneHolder.Hold;
			_gameViewContext.ContextUnlocked -= _activeSceneHolder.Release;
	
			((MachinesViewContext)ViewContext).ContextLocked -= _activeSceneHolder.Hold;
			((MachinesViewContext)ViewContext).ContextUnlocked -= _activeSceneHolder.Release;

			Params.GameEnvironment.RootScene.EnabledChanged -= OnActiveChanged;

			Canvas.RemoveChild(_gameView);
			Params.ResourceProvider.Unload();
		}

		/// <summary>
		/// Clears the not-enough-coins popup flag and disposes the tickable object and state
		/// machine, which OnDispose relies on before disposing the view.
		/// </summary>
		private void OnComplete()
		{
			if (_isCompleted)
				return;
			_isCompleted = true;
			_gameSession.SetProperty("ShowNotEnoughCoinsPopup", false);
			Params.GameEnvironment.TickableObject.Dispose();
			_gameStateMachine.Dispose();
		}

		protected override void OnDispose()
		{
			OnComplete();
			_gameView.Dispose();
			_gameViewContext.Dispose();
		}

		private void OnContextUnlocked()
		{
			_machinesEventAggregator.EnableBottomPanel.OnNext(Unit.Nothing);
			Params.GameEnvironment.RootScene.Active = true;
		}

		private void OnContextLocked()
		{
			_machinesEventAggregator.DisableBottomPanel.OnNext(Unit.Nothing);
			Params.GameEnvironment.RootScene.Active = false;
		}

		private async void DoSpin(bool isFreeSpin)
		{

			// A spin goes straight through for free spins or when balance covers the total bet.
			// With balance 100 and TotalBet 150, a balance check runs first.
			if (isFreeSpin || _gameSession.Balance >= _betManager.TotalBet)
			{
				_gameStateMachine.DoSpin();
			}
			else // unavailable in freespins by design (bet change is prevented)
			{
				// The bottom panel stays disabled while the balance check runs, and the spin
				// happens only if the check completed with Continue.
				_machinesEventAggregator.DisableBottomPanel.OnNext(Unit.Nothing);
				var balancecCheckRes = await this.CreateAndAddController<BalanceCheckController, BalanceCheckResult>(_controllerContext, _loadingOverlayFactory);
				_machinesEventAggregator.EnableBottomPanel.OnNext(Unit.Nothing);
				if (balancecCheckRes.IsCompleted && balancecCheckRes.Result == BalanceCheckResult.Continue)
				{
					_gameStateMachine.DoSpin();
				}
			}
		}

		public void SetBonusResult(double bonusResult, WinType winType, int freeSpinsCount = 0)
		{
			DispatchDivingEvent(new BonusGameEndedEvent(bonusResult, winType, freeSpinsCount));
		}

		/// <summary>
		/// Only the first result reaches the awaiting caller; the field is then nulled, so later
		/// calls do nothing until OnStart creates a new source.
		/// </summary>
		private void SetSlotResult(ResultBase result)
		{
			if (_slotResult != null)
				_slotResult.TrySetResult(result);
			_slotResult = null;
		}

		protected override bool HandleEvent(IEvent e)
		{
			if (e is GameCompleteEvent)
			{
				OnComplete();
				return false;
			}

			if (e is DoSpinEvent)
			{
				DoSpin(((DoSpinEvent)e).IsFreeSpin);
				return true;
			}

			if (e is BonusGameStartEvent)
			{
				var evt = (BonusGameStartEvent)e;
				// The bonus result carries the restore flag, the current response of the
				// MakeRequest state and the bonus preloader strategy taken from the event.
				SetSlotResult(new ToBonusGameResult(this, evt.IsRestore, _gameStateMachine.MakeRequest.CurrentResponse)
				{
					PreloaderStrategy = evt.PreloaderStrategy
				});
				return true;
			}
			return base.HandleEvent(e);
		}
		#endregion

		#region Results
		/// <summary>
		/// Results through which SlotResult reports how the slot screen ended; ToBonusGameResult is
		/// the one produced in this controller.
		/// </summary>
		public class ResultBase : ControllerResultBase
		{
			public ResultBase(SlotController controller) : base(controller)
			{
			}
		}

		public class StopResult : ResultBase
		{
			public StopResult(SlotController controller) : base(controller)
			{
			}
		}

		public class ToBonusGameResult : ResultBase
		{
			public readonly bool IsRestored;
			public readonly SpinResponseEx SpinResponse;
			public IPreloaderStrategy<BonusPreloaderResultBase> PreloaderStrategy;

			public ToBonusGameResult(SlotController controller, bool isRestored, SpinResponseEx spinResponse)
				: base(controller)
			{
				IsRestored = isRestored;
				SpinResponse = spinResponse;
			}
		}
		#endregion
	}
}
