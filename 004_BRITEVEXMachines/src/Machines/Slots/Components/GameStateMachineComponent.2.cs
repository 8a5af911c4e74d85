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
    // The newer generation of the game state machine component: built from the machine's ServiceComponentsHolder,
    // it hands each spin response through the overridable steps its data-driven, free-spins and multi-engine
    // descendants take part in (icon replacement, multisession check, response analysis, bonus restore reels).
    public partial class GameStateMachineComponent
    {
        protected readonly ICommandFactory CommandFactory;
        protected readonly FeatureManagerComponent FeatureManagerComponent;

        private readonly ConnectionLostErrorHandler _connectionLostErrorHandler;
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
        private readonly System.Collections.Generic.List<IDisposable> _cheatAreaLockSubscriptions = new System.Collections.Generic.List<IDisposable>();
        private BRITEVEX.Machines.Slots.Components.BottomPanelComponents.LockControlManager _cheatAreaLockManager;

        /// <summary>
        /// Whether the features lock the cheat area through the bottom panel's channel ("CheatAreaLockByManager" and
        /// "CheatAreaUnLockByManager", each with its feature's name): no swipe cheats while any feature holds it, as the
        /// facelifted bottom panel's lock manager does for the panel (the machine's config: "useLockControlManager").
        /// </summary>
        public bool UseLockControlManager { get; set; }

        private void SubscribeCheatAreaLocks()
        {
            if (!UseLockControlManager || _eventBusService == null)
            {
                return;
            }

            _cheatAreaLockManager = new BRITEVEX.Machines.Slots.Components.BottomPanelComponents.LockControlManager(
                nameof(GameStateMachineComponent), () => _canSwipe = false, () => _canSwipe = true);
            _cheatAreaLockSubscriptions.Add(_eventBusService.Subscribe<string>("BRITEVEX.Machines:BottomPanel",
                "CheatAreaLockByManager", _cheatAreaLockManager.Lock));
            _cheatAreaLockSubscriptions.Add(_eventBusService.Subscribe<string>("BRITEVEX.Machines:BottomPanel",
                "CheatAreaUnLockByManager", _cheatAreaLockManager.UnLock));
        }

        protected override void OnStop()
        {
            foreach (var subscription in _cheatAreaLockSubscriptions)
            {
                subscription?.Dispose();
            }
            _cheatAreaLockSubscriptions.Clear();
            base.OnStop();
        }

        /// <summary>
        /// Whether a spin response is checked against the one before it for a session played elsewhere
        /// (another device) in between; such a response is not analyzed as the next step of this one.
        /// </summary>
        protected bool NeedCheckMultisession { get; set; }

        /// <summary>
        /// The game fields' switcher the icon replacers work through: a single engine has one field, always active.
        /// </summary>
        public virtual IMultiEngineSwitcher Switcher
        {
            get { return _singleEngineSwitcher ?? (_singleEngineSwitcher = new MultiEngineSwitcherForSingleEngine()); }
        }

        /// <summary>
        /// Replaces icons of the response on the client's side where the machine needs it;
        /// true if icons were replaced. A plain machine has nothing to replace.
        /// </summary>
        protected virtual bool TryIconReplacement(SpinResponseEx response)
        {
            return false;
        }

        /// <summary>
        /// Reads the features of the response; a plain machine has none beyond what the state machine reads.
        /// </summary>
        protected virtual Task AnalyzeResponse(SpinResponseEx currentResponse)
        {
            return Task.CompletedTask;
        }

        protected virtual async Task AnalyzeResponseTrackMultisession(SpinResponseEx currentResponse)
        {
            if (NeedCheckMultisession)
            {
                var previousResponse = StateMachine.MakeRequest.CurrentResponse ?? StartGameResponse;
                if (NeedInterruptSession(currentResponse, previousResponse))
                {
                    Log.Warn($"Game #{GameId}: the response does not follow the previous one (played in another session), it is not analyzed");
                    return;
                }
            }

            await AnalyzeResponse(currentResponse);
        }

        /// <summary>
        /// True when the current response does not follow from the previous one: the player went on
        /// with this game in another session in between.
        /// </summary>
        protected virtual bool NeedInterruptSession(SpinResponseEx current, SpinResponseEx previous)
        {
            if (current == null || previous == null || current == previous)
            {
                return false;
            }

            return IsMultisessionByRespin(current, previous);
        }

        protected virtual bool IsMultisessionByRespin(SpinResponseEx current, SpinResponseEx previous)
        {
            if (current.Respin == null || previous.Respin == null || (current.Spin != null && current.Spin.IsStartGame))
            {
                return false;
            }

            // respins move one at a time; a jump means respins were played elsewhere
            return Math.Abs(previous.Respin.RespinPassed - current.Respin.RespinPassed) > 1 && !current.Respin.IsRespinFinished;
        }

        /// <summary>
        /// Stops the reels on the response's view reels when the machine goes to a restored bonus.
        /// </summary>
        protected virtual void AssignBonusRestoreReels(SpinResponseEx response)
        {
            for (int i = 0; i < Params.SlotColumns; i++)
            {
                GameEnvironment.ReelEngine.Stop(i, response.ViewReels[i]);
            }
            GameEnvironment.ReelEngine.Update(new GameTime(TimeSpan.Zero, TimeSpan.Zero));
        }

        /// <summary>
        /// Sets the cheat the next spin request sends (the dev config cheats).
        /// </summary>
        public void SetCheat(SYDENOR.Common.Model.Game.SpinCheat cheat)
        {
            SetSpinCheat(BRITEVEX.Machines.Networking.API.GameApiExtensions.ToServerCheat(cheat));
        }

        // The newer generation's cheat area (a V3 node the machine hangs over its own reels, as the multi-engine
        // machines' MultiEngineCheatArea over each game field), where the machine makes one; else the older CheatArea.
        private AbstractCheatArea _newerCheatArea;

        // The cheat picked by hand (device config) waiting for the next spin where the newer cheat area stands.
        private BRITEVEX.Shared.API.Model.Game.SpinCheat _pendingCheat = BRITEVEX.Shared.API.Model.Game.SpinCheat.Default;

        /// <summary>
        /// Makes the machine's own cheat area of the newer generation and hangs it where it belongs; null where the
        /// machine keeps the older CheatArea over "icons_holder".
        /// </summary>
        protected virtual AbstractCheatArea CreateCheatArea()
        {
            return null;
        }

        // Makes the newer cheat area if the machine has one: its swipes and long touches act as the older area's.
        private bool AttachNewerCheatArea()
        {
            _newerCheatArea = CreateCheatArea();
            if (_newerCheatArea == null)
            {
                return false;
            }

            _newerCheatArea.Swipe += OnSwipe;
            _newerCheatArea.LongTouch += CustomCheatPressed;
            return true;
        }

        // The cheat the next spin request sends; each cheat goes with one spin only.
        private BRITEVEX.Shared.API.Model.Game.SpinCheat TakeCheat()
        {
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
            return swiped != SYDENOR.Common.Model.Game.SpinCheat.NoCheat ? BRITEVEX.Machines.Networking.API.GameApiExtensions.ToServerCheat(swiped) : picked;
        }

        private void SetSpinCheat(BRITEVEX.Shared.API.Model.Game.SpinCheat cheat)
        {
            if (_newerCheatArea == null)
            {
                _cheatArea.Cheat = cheat;
                return;
            }

            _pendingCheat = cheat;
            _newerCheatArea.Cheat = SYDENOR.Common.Model.Game.SpinCheat.NoCheat;
        }

        private async Task<SpinResponseEx> OnSpinResponse(SpinResponseEx response)
        {
            if (response == null)
            {
                return null;
            }

            TryIconReplacement(response);
            await AnalyzeResponseTrackMultisession(response);
            return response;
        }
    }
}
