/*
 * Builds the slot's spin state machine when the component initializes, publishes it and a
 * slot-state wrapper through GameEnvironment, and passes itself to the machine as its spin
 * requestor. DoRequest sends the current bet, multiplier, lines and any pending cheat to the game
 * API, wrapped in retry, error-popup and bonus-restore strategies, then hands the result to
 * OnSpinResponse. Spin and stop commands arrive as events on the shared machines event aggregator.
 * Swipes on a cheat area laid over the reels raise those spin events while a flag allows it.
 * ToBonus holds the reels with a braking system until the Bonus state is entered.
 */
using System;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Evtero;
using ReelsEngine.BaseGame.Systems;
using Autofac;
using Evtero.Scene;
using NewMinigameEngine;
using ReelsEngine.BaseGame.Model;
using ReelsEngine.BaseGame.States;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.Components;
using ReelsEngine.Config;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Error.Exceptions;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine.Systems;
using BRITEVEX.Machines.Slots.Components.Infra.Settings;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.UI.Controls;
using BRITEVEX.Machines.Utils;
using BRITEVEX.Shared.Api.Player;
using BRITEVEX.Shared.API.Model.Game;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Controllers.Events;
using BRITEVEX.Shared.Events;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Shared.Mathematic;
using BRITEVEX.Shared.Resources.Facade;
using Core.Controllers.Infra.Events;
using SYDENOR.Common.Resources.Settings;
using BRITEVEX.Machines.Slots.Components.CustomCheat;
using BRITEVEX.Machines.Slots.Components.Views.Common;
using BRITEVEX.Shared.Utils;

namespace BRITEVEX.Machines.Slots.Components
{
    public partial class GameStateMachineComponent : SlotComponentBase, ISpinRequestor<SpinResponseEx>
    {
        protected static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("GameStateMachineComponent");

        protected readonly Game _game;
        protected readonly IGameApi _gameApi;
        protected readonly BetManager _betManager;
        protected readonly IExecutionStrategies _executionStrategies;
        protected readonly MachinesExecutionStrategies _machinesExecutionStrategies;
        
        /// <summary>
        /// Only its IgnoreBonus member is used here, and only by the bonus-restore strategy in
        /// DoRequest.
        /// </summary>
        private readonly BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Component.IIgnoreBonusGame _startBonusGameComponent;
        protected readonly MachinesEventAggregator _machinesEventAggregator;
        protected CheatArea _cheatArea;

        /// <summary>
        /// Gates OnSwipe. It starts true after initialization and is switched by the aggregator's
        /// enable and disable cheat-area events.
        /// </summary>
        private bool _canSwipe;
        /// <summary>
        /// Scene node named "icons_holder" that hosts the fallback cheat area. It is set only when
        /// AttachNewerCheatArea returns false.
        /// </summary>
        private SceneObject _iconsHolder;

        public GameStateMachineComponent(Game game,  IGameApi gameApi, BetManager betManager,
            ExecutionStrategies executionStrategies, MachinesExecutionStrategies machinesExecutionStrategies,
            StartBonusGameComponent startBonusGameComponent, MachinesEventAggregator machinesEventAggregator)
        {
            _game = game;
            _gameApi = gameApi;
            _betManager = betManager;
            _executionStrategies = executionStrategies;
            _machinesExecutionStrategies = machinesExecutionStrategies;
            _startBonusGameComponent = startBonusGameComponent;
            _machinesEventAggregator = machinesEventAggregator;
        }

        protected override void OnInitialize()
        {
            // The machine must exist before SlotStateProvider is built, because the provider wraps
            // it.
            GameEnvironment.GameStateMachine = CreateGameStateMachine();
            GameEnvironment.SlotState = new SlotStateProvider(GameEnvironment.GameStateMachine);

            // When no newer cheat area attaches, a CheatArea is built from the symbol width, the
            // slot height and the reel count, and added under icons_holder.
            if (!AttachNewerCheatArea())
            {
            _cheatArea = new CheatArea(_game, new Size((int)GameEnvironment.ReelConfig.SymbolSize.X,
                (int)GameEnvironment.ReelConfig.SlotSize.Y), GameEnvironment.ReelConfig.ReelCount);
            _cheatArea.Swipe += OnSwipe;
            _cheatArea.LongTouch += CustomCheatPressed;
            _iconsHolder = GameEnvironment.RootScene.BFSearch<SceneObject>("icons_holder");
            _iconsHolder.AddChild(_cheatArea);
            }
            _canSwipe = true;
            SubscribeCheatAreaLocks();

            // Each handler receives the component as o instead of capturing this, so the
            // aggregator does not keep the component alive through these closures.
            _machinesEventAggregator.EnableChaetArea.WeakSubscribe(this, (o, _) => o._canSwipe = true);
            _machinesEventAggregator.DisableCheatArea.WeakSubscribe(this, (o, _) => o._canSwipe = false);
            _machinesEventAggregator.Spin.WeakSubscribe(this, (o, _) => o.DoSpin());
            _machinesEventAggregator.Stop.WeakSubscribe(this, (o, _) => o.DoStop());
            // Every response with which MakeRequest is entered is re-raised as SpinResponse. This
            // uses a plain += and is not removed here.
            StateMachine.MakeRequest.ParamedEntered += (current, _) => _machinesEventAggregator.SpinResponse.Raise(current);

            StateMachine.Scatter.Entering +=
                () => Log.Info(LogCategory.Machine | LogCategory.Event, $"Start scatter game #{GameId}");
            StateMachine.Scatter.Exited +=
                () => Log.Info(LogCategory.Machine | LogCategory.Event, $"End scatter game #{GameId}");
        }

        public void CustomCheatPressed() {
			
        }
        
        /// <summary>
        /// Virtual so that a game-specific component can supply a different machine. The root
        /// scene's FramePulse drives it.
        /// </summary>
        protected virtual GameStateMachine<SpinResponseEx> CreateGameStateMachine()
        {
            return new GameStateMachine<SpinResponseEx>(_game, GameEnvironment.RootScene.FramePulse, this);
        }

        protected virtual void DoSpin()
        {
            DispatchBubblingEvent(new DoSpinEvent(GameEnvironment.SlotState.IsFreespins));
        }

        protected virtual void DoStop()
        {
            StateMachine.DoStop();
        }

        /// <summary>
        /// Returns null when the request is cancelled, either through a cancelled result or through
        /// OperationCanceledException from StopToken. Otherwise it returns whatever OnSpinResponse
        /// produces.
        /// </summary>
        public virtual async Task<SpinResponseEx> DoRequest()
        {
            var cheat = TakeCheat();
            try
            {
                int[][] cheatLinesConfig = null;
                // CustomCheat is only a marker. It is replaced by the configured cheat type and
                // per-line values when at least one config exists, and falls back to Default
                // otherwise.
                if (cheat == SpinCheat.CustomCheat)
                {
                    if (CustomCheatConfig.AllConfigs.Count > 0)
                    {
                        cheat = CustomCheatConfig.CheatType;
                        cheatLinesConfig = CustomCheatConfig.Values;
                    }
                    else
                    {
                        cheat = SpinCheat.Default;
                    }
                }
				
                // Each With wraps the API call in another strategy: retry with a popup when there
                // is no internet, then error popups for bonus and API response exceptions. The
                // bonus-restore strategy can call ToBonus unless IgnoreBonus applies.
                OperationResult<SpinResponseEx> response = await Exec.AsyncBlock(
                            () => _gameApi.Spin(GameId, _betManager.CurrentBet.Id, _betManager.CurrentBet.Value, _betManager.CurrentMultiplier.Id, 
                                _betManager.CurrentMultiplier.Value, _betManager.CurrentLines, _betManager.TotalBet, cheat, cheatLinesConfig).WithCancellation(StopToken).AsOperationResult())
							.With(func=> _executionStrategies.RetryIfNoInternetWithPopup(func, ViewContext, new OperationResult<SpinResponseEx>(), StopToken, null, _connectionLostErrorHandler))                            
                            .With(func => _machinesExecutionStrategies.ShowErrorOnBonusResponseException(func, ViewContext, new OperationResult<SpinResponseEx>(), StopToken))
                            .With(func => _machinesExecutionStrategies.ShowBonusRestore(func, ViewContext, ToBonus, _startBonusGameComponent.IgnoreBonus, new OperationResult<SpinResponseEx>(null), StopToken))
							.With(func => _machinesExecutionStrategies.ShowErrorOnApiResponseException(func, ViewContext, new OperationResult<SpinResponseEx>(), StopToken))
                            .Build();

                // A cancelled result sends the player back to the arena instead of continuing the
                // spin.
                if (response.IsCancelled)
                {
                    DispatchBubblingEvent(BackToArenaEvent.Default);
                    return null;
                }

                return await OnSpinResponse(response.Result);
            }
            catch (OperationCanceledException)
            {
                return null;
            }
        }

        public void SetCheatFromDevice()
        {
            // Only marks the next spin. DoRequest resolves the marker from CustomCheatConfig when
            // the request is sent.
            SetSpinCheat(SpinCheat.CustomCheat);
        }

        private void OnSwipe()
        {
            if (_canSwipe)
                _machinesEventAggregator.Spin.OnNext(Unit.Nothing);
        }

        protected virtual void ToBonus()
        {
            // The braking system, registered at update order 50 on the reel entities engine, stays
            // active for the whole transition into the bonus.
            var breakingSystem = new ImmediatelyBrakingSystem(GameEnvironment.ReelEngine.EntitiesEngine)
            { UpdateOrder = 50 };

            breakingSystem.Register();

            Action unregisterBreakingSystem = null;
            // The variable is declared as null first so that the lambda can refer to itself. It
            // unsubscribes before doing anything else, so it runs once for each ToBonus call.
            unregisterBreakingSystem = () =>
            {
                StateMachine.Bonus.Entered -= unregisterBreakingSystem;

                // Uses the MakeRequest response current at the moment Bonus is entered, and runs
                // on the game's context through ContextMarshaller.
                ContextMarshaller.Marshal(_game, () => AssignBonusRestoreReels(StateMachine.MakeRequest.CurrentResponse));

                breakingSystem.Unregister();
            };

            // The handler is attached before StateMachine.ToBonus so that an immediate entry into
            // Bonus is still caught.
            StateMachine.Bonus.Entered += unregisterBreakingSystem;
            StateMachine.ToBonus();
        }
    }
}
