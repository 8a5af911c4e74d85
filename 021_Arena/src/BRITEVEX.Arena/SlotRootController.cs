/*
 * Hosts one slot machine game: it builds a MachineGameController for GameInfo and turns that
 * game's outcome into the GameResult task. During initialization it stores each jackpot response
 * from the StartStopSlot topic into Jackpot, binds itself to the orchestrator tag and announces
 * the binding. Start and stop publish their own events on the same topic. GameInfo, ContestId and
 * Room must be set before OnStart, which reads them once to configure the child controller.
 * GameResult ends with the game's result, with the exception if building or running fails, or as
 * cancelled on dispose.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EventBus;
using EventBus.Extensions;
using Evtero.Ext;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Arena.Game;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.EventBusExtensions.Events;
using BRITEVEX.EventBusExtensions.Topics;
using BRITEVEX.Jackpot.API.Parameters;
using BRITEVEX.Orchestrator.Registration;
using BRITEVEX.Shared.Common.Model;
using XLog;

namespace BRITEVEX.Arena
{
    using GameModel = BRITEVEX.Games.API.Model.GameModel;
    using ArenaRoom = BRITEVEX.Contracts.Arena.ArenaRoom;
    using MachineRoom = BRITEVEX.Arena.Arena.Arena.ArenaRoom;

    public class SlotRootController : ControllerBase
    {
        private const string OrchestratorTag = "SlotCompositeController";

        private static readonly Logger Log = LogManager.Default.GetLogger("SlotRootController");

        private readonly ControllerFactory _controllerFactory;
        private readonly ModulesOrchestrator _modulesOrchestrator;
        private readonly IEventBusService _eventBusService;
        private readonly GameSession _gameSession;
        /// <summary>
        /// Completed at most once: the TrySet calls turn later attempts, such as cancelling on
        /// dispose after a result, into no-ops.
        /// </summary>
        private readonly TaskCompletionSource<MachineGameController.ResultBase> _gameResult =
            new TaskCompletionSource<MachineGameController.ResultBase>();
        private readonly List<IDisposable> _subscriptions = new List<IDisposable>();

        private MachineGameController _machineController;

        public SlotRootController(ControllerFactory controllerFactory, ModulesOrchestrator modulesOrchestrator,
            IEventBusService eventBusService, GameSession gameSession)
        {
            _controllerFactory = controllerFactory;
            _modulesOrchestrator = modulesOrchestrator;
            _eventBusService = eventBusService;
            _gameSession = gameSession;
        }

        public GameModel GameInfo { get; set; }

        /// <summary>
        /// -1 is the value when no contest is set; it is passed unchanged to the machine
        /// controller.
        /// </summary>
        public long ContestId { get; set; } = -1;

        public ArenaRoom Room { get; set; }

        public JackpotStartGameParams Jackpot { get; private set; } = new JackpotStartGameParams(0, null, default);

        public Task<MachineGameController.ResultBase> GameResult => _gameResult.Task;

        protected override void OnInitialize()
        {
            _subscriptions.Add(_eventBusService.Subscribe<JackpotStartGameParams>(EventBusTopics.StartStopSlot,
                EventBusEvents.JackpotResponse, jackpot => Jackpot = jackpot));

            _modulesOrchestrator.BindControllerToTag(this, OrchestratorTag);
            _eventBusService.PublishSimple(EventBusTopics.StartStopSlot, EventBusEvents.SlotRootControllerBindedToTag);
        }

        protected override async void OnStart()
        {
            _eventBusService.PublishSimple(EventBusTopics.StartStopSlot, EventBusEvents.SlotRootControllerStarted);
            // A restart after stop keeps the existing machine controller instead of building a
            // second one.
            if (_machineController != null)
            {
                return;
            }

            try
            {
                var game = _gameSession.Games.GetById(GameInfo.GameId);
                // A missing game becomes an exception that is caught below, so GameResult faults
                // instead of staying pending.
                if (game == null)
                {
                    throw new InvalidOperationException($"Game {GameInfo.GameId} is not in the session's games");
                }

                // Room maps Classic to MachineRoom.Classic and every other value to
                // MachineRoom.Default.
                _machineController = await _controllerFactory.CreateEx<MachineGameController>()
                    .Set(c => c.GameInfo = game)
                    .Set(c => c.ContestId = ContestId)
                    .Set(c => c.Room = Room == ArenaRoom.Classic ? MachineRoom.Classic : MachineRoom.Default)
                    .WithContext(ViewContext)
                    .WithCanvas(Canvas)
                    .BuildAsync();

                // The controller may stop being alive while the build is awaited. In that case the
                // new child is disposed instead of attached, and GameResult stays pending until
                // OnDispose cancels it.
                if (!IsControllerAlive)
                {
                    _machineController.Dispose();
                    return;
                }

                AddController(_machineController);
                // Awaits the whole game and forwards the child's result as it is.
                _gameResult.TrySetResult(await _machineController.GameResult);
            }
            catch (Exception e)
            {
                // The null-conditional keeps this log line from throwing again when GameInfo
                // itself was null.
                Log.Error($"Game {GameInfo?.GameId} failed to run: {e.Message}");
                _gameResult.TrySetException(e);
            }
        }

        protected override void OnStop()
        {
            _eventBusService.PublishSimple(EventBusTopics.StartStopSlot, EventBusEvents.SlotRootControllerStopped);
        }

        protected override void OnDispose()
        {
            _subscriptions.DisposeAll();
            _subscriptions.Clear();
            _modulesOrchestrator.UnbindFromTag(OrchestratorTag);
            // Cancels only a result that is still pending, which releases awaiting callers if no
            // game result arrived.
            _gameResult.TrySetCanceled();
        }
    }
}
