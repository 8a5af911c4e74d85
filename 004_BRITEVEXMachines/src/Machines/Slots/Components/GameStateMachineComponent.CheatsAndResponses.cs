/*
 * Slot state machine component: dependency setup, cheat handling and spin response processing. The
 * constructor copies its services out of the holder. A cheat goes to the older cheat area when no
 * newer area was created; otherwise it is kept as a pending server cheat next to the newer area's
 * own swipe cheat. TakeCheat returns whichever cheat applies and resets it. Each non-null spin
 * response gets icon replacement and then analysis, and analysis is skipped when multisession
 * checking finds that the response does not follow the previous one.
 */
using System;
using System.Threading.Tasks;
using Evtero;
using SYDENOR.Common;
using SYDENOR.Common.Utils;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.FeatureManager.Components;
using BRITEVEX.Machines.UI.Controls;

namespace BRITEVEX.Machines.Slots.Components
{
    public partial class GameStateMachineComponent
    {
        protected readonly ICommandFactory CommandFactory;
        protected readonly FeatureManagerComponent FeatureManagerComponent;

        private readonly ConnectionLostErrorHandler _connectionLostErrorHandler;
        /// <summary>
        /// Created on the first read of Switcher and reused afterwards.
        /// </summary>
        private IMultiEngineSwitcher _singleEngineSwitcher;

        public GameStateMachineComponent(ServiceComponentsHolder serviceComponentsHolder, ICommandFactory commandFactory,
            FeatureManagerComponent featureManagerComponent)
        {
            _game = serviceComponentsHolder.Game;
            _gameApi = serviceComponentsHolder.GameApi;
            _betManager = serviceComponentsHolder.BetManager;
            _executionStrategies = serviceComponentsHolder.ExecutionStrategies;
            _machinesExecutionStrategies = serviceComponentsHolder.MachinesExecutionStrategies;
            _startBonusGameComponent = serviceComponentsHolder.StartBonusGameComponent;
            _machinesEventAggregator = serviceComponentsHolder.MachinesEventAggregator;
            _connectionLostErrorHandler = serviceComponentsHolder.ConnectionLostErrorHandler;
            CommandFactory = commandFactory;
            FeatureManagerComponent = featureManagerComponent;
            _eventBusService = serviceComponentsHolder.EventBusService;
        }

        private readonly global::EventBus.IEventBusService _eventBusService;
        /// <summary>
        /// Filled by SubscribeCheatAreaLocks; OnStop disposes the entries and clears the list.
        /// </summary>
        private readonly System.Collections.Generic.List<IDisposable> _cheatAreaLockSubscriptions = new System.Collections.Generic.List<IDisposable>();
        private BRITEVEX.Machines.Slots.Components.BottomPanelComponents.LockControlManager _cheatAreaLockManager;

        public bool UseLockControlManager { get; set; }

        private void SubscribeCheatAreaLocks()
        {
            // Does nothing unless the lock manager is enabled and an event bus was supplied.
            if (!UseLockControlManager || _eventBusService == null)
            {
                return;
            }

            // The manager gets two callbacks, one that turns swiping off and one that turns it
            // back on; the bottom panel's lock and unlock messages are routed to the manager.
            _cheatAreaLockManager = new BRITEVEX.Machines.Slots.Components.BottomPanelComponents.LockControlManager(
                nameof(GameStateMachineComponent), () => _canSwipe = false, () => _canSwipe = true);
            _cheatAreaLockSubscriptions.Add(_eventBusService.Subscribe<string>("BRITEVEX.Machines:BottomPanel",
                "CheatAreaLockByManager", _cheatAreaLockManager.Lock));
            _cheatAreaLockSubscriptions.Add(_eventBusService.Subscribe<string>("BRITEVEX.Machines:BottomPanel",
                "CheatAreaUnLockByManager", _cheatAreaLockManager.UnLock));
        }

        protected override void OnStop()
        {
            // Null entries are tolerated, and the list is cleared so a later subscribe starts from
            // empty.
            foreach (var subscription in _cheatAreaLockSubscriptions)
            {
                subscription?.Dispose();
            }
            _cheatAreaLockSubscriptions.Clear();
            base.OnStop();
        }

        /// <summary>
        /// When true, each response is compared with the previous one before it is analyzed.
        /// </summary>
        protected bool NeedCheckMultisession { get; set; }

        public virtual IMultiEngineSwitcher Switcher
        {
            // Single-engine default, built once; the property is virtual, so multi-engine games
            // can return their own switcher.
            get { return _singleEngineSwitcher ?? (_singleEngineSwitcher = new MultiEngineSwitcherForSingleEngine()); }
        }

        /// <summary>
        /// Hook run on every non-null spin response before analysis; OnSpinResponse ignores the
        /// value it returns.
        /// </summary>
        protected virtual bool TryIconReplacement(SpinResponseEx response)
        {
            return false;
        }

        /// <summary>
        /// The default analysis does nothing; overrides do the game-specific work.
        /// </summary>
        protected virtual Task AnalyzeResponse(SpinResponseEx currentResponse)
        {
            return Task.CompletedTask;
        }

        protected virtual async Task AnalyzeResponseTrackMultisession(SpinResponseEx currentResponse)
        {
            if (NeedCheckMultisession)
            {
                // Falls back to the start game response while no request response is current yet.
                var previousResponse = StateMachine.MakeRequest.CurrentResponse ?? StartGameResponse;
                // Example: previous respins passed 2, current 5, respins still running; the gap of
                // 3 marks another session, so the response is logged and not analyzed.
                if (NeedInterruptSession(currentResponse, previousResponse))
                {
                    Log.Warn($"Game #{GameId}: the response does not follow the previous one (played in another session), it is not analyzed");
                    return;
                }
            }

            await AnalyzeResponse(currentResponse);
        }

        protected virtual bool NeedInterruptSession(SpinResponseEx current, SpinResponseEx previous)
        {
            // A missing response on either side, or the same instance on both sides, never counts
            // as an interrupted session.
            if (current == null || previous == null || current == previous)
            {
                return false;
            }

            return IsMultisessionByRespin(current, previous);
        }

        protected virtual bool IsMultisessionByRespin(SpinResponseEx current, SpinResponseEx previous)
        {
            // The check applies only when both responses carry respin data and the current spin is
            // not a start game spin.
            if (current.Respin == null || previous.Respin == null || (current.Spin != null && current.Spin.IsStartGame))
            {
                return false;
            }

            // A jump of more than one respin counts as another session unless the current response
            // finishes the respins. Going from 1 to 2 is normal; going from 1 to 4 while respins
            // run is not; going from 1 to 4 with respins finished is accepted.
            return Math.Abs(previous.Respin.RespinPassed - current.Respin.RespinPassed) > 1 && !current.Respin.IsRespinFinished;
        }

        protected virtual void AssignBonusRestoreReels(SpinResponseEx response)
        {
            // The response's view reels need at least SlotColumns entries. Each column is stopped
            // on its reel, then a single update with zero elapsed time lets the engine process the
            // stops.
            for (int i = 0; i < Params.SlotColumns; i++)
            {
                GameEnvironment.ReelEngine.Stop(i, response.ViewReels[i]);
            }
            GameEnvironment.ReelEngine.Update(new GameTime(TimeSpan.Zero, TimeSpan.Zero));
        }

        public void SetCheat(SYDENOR.Common.Model.Game.SpinCheat cheat)
        {
            // The client cheat is converted to the server model and then stored like any other
            // cheat.
            SetSpinCheat(BRITEVEX.Machines.Networking.API.GameApiExtensions.ToServerCheat(cheat));
        }

        /// <summary>
        /// Null when CreateCheatArea returns null, in which case the older _cheatArea holds the
        /// cheat.
        /// </summary>
        private AbstractCheatArea _newerCheatArea;

        /// <summary>
        /// Server cheat set through SetCheat while the newer area is in use; TakeCheat resets it to
        /// Default.
        /// </summary>
        private BRITEVEX.Shared.API.Model.Game.SpinCheat _pendingCheat = BRITEVEX.Shared.API.Model.Game.SpinCheat.Default;

        protected virtual AbstractCheatArea CreateCheatArea()
        {
            return null;
        }

        private bool AttachNewerCheatArea()
        {
            // Hooks swipe and long-touch handlers only when a subclass supplies an area; the
            // return value tells whether one was attached.
            _newerCheatArea = CreateCheatArea();
            if (_newerCheatArea == null)
            {
                return false;
            }

            _newerCheatArea.Swipe += OnSwipe;
            _newerCheatArea.LongTouch += CustomCheatPressed;
            return true;
        }

        private BRITEVEX.Shared.API.Model.Game.SpinCheat TakeCheat()
        {
            // Older area: its cheat is read and reset to Default, so each cheat is used for only
            // one spin.
            if (_newerCheatArea == null)
            {
                var cheat = _cheatArea.Cheat;
                _cheatArea.Cheat = BRITEVEX.Shared.API.Model.Game.SpinCheat.Default;
                return cheat;
            }

            var picked = _pendingCheat;
            _pendingCheat = BRITEVEX.Shared.API.Model.Game.SpinCheat.Default;
            var swiped = _newerCheatArea.Cheat;
            _newerCheatArea.Cheat = SYDENOR.Common.Model.Game.SpinCheat.NoCheat;
            // A swipe on the newer area wins over a cheat set through SetCheat, and both are reset
            // either way. Example: SetCheat stores cheat A, then the player swipes B; B is sent
            // and A is dropped.
            return swiped != SYDENOR.Common.Model.Game.SpinCheat.NoCheat ? BRITEVEX.Machines.Networking.API.GameApiExtensions.ToServerCheat(swiped) : picked;
        }

        private void SetSpinCheat(BRITEVEX.Shared.API.Model.Game.SpinCheat cheat)
        {
            if (_newerCheatArea == null)
            {
                _cheatArea.Cheat = cheat;
                return;
            }

            // Setting a pending cheat clears any swipe cheat, so TakeCheat returns the cheat set
            // here.
            _pendingCheat = cheat;
            _newerCheatArea.Cheat = SYDENOR.Common.Model.Game.SpinCheat.NoCheat;
        }

        private async Task<SpinResponseEx> OnSpinResponse(SpinResponseEx response)
        {
            // A null response passes through without replacement or analysis.
            if (response == null)
            {
                return null;
            }

            // Replacement runs first, so analysis sees any changes it makes to the response.
            TryIconReplacement(response);
            await AnalyzeResponseTrackMultisession(response);
            return response;
        }
    }
}
