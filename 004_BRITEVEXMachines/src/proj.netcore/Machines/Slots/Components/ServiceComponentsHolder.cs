/*
 * Bundles the game, API, bet manager, execution strategies, event aggregator, balance delta
 * calculator, UI factory, event bus and connection-lost handler into one set of readonly fields.
 * Construction has one side effect: it configures the connection-lost handler from two dynamic
 * config keys. The dynamic config itself is read only in the constructor and is not kept.
 */
using SYDENOR.Common.Utils;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Component;
using Evtero;
using SYDENOR.Common;
using SYDENOR.Common.GameExceptions;
using SYDENOR.Common.View;
using BRITEVEX.AnimationPlayer;
using BRITEVEX.Machines.Slots.Components.Balance;
using BRITEVEX.WelcomeBonus.API;
using DynamicConfig;
using EventBus;
using BRITEVEX.Machines.UI.WelcomeBonus;

namespace BRITEVEX.Machines.Slots.Components
{
    public class ServiceComponentsHolder
    {
        public readonly Game Game;
        public readonly IGameApi GameApi;
        public readonly BetManager BetManager;
        public readonly IExecutionStrategies ExecutionStrategies;
        public readonly MachinesExecutionStrategies MachinesExecutionStrategies;
        public readonly IIgnoreBonusGame StartBonusGameComponent;
        public readonly MachinesEventAggregator MachinesEventAggregator;
        public readonly BalanceDeltaCalculatorComponent BalanceDeltaCalculator;
        public readonly UIFactory UIFactory;
        public readonly SYDENOR.Common.ConnectionLostErrorHandler ConnectionLostErrorHandler;
        public readonly IEventBusService EventBusService;

        public ServiceComponentsHolder(Game game,
                                       IGameApi gameApi,
                                       BetManager betManager,
                                       IExecutionStrategies executionStrategies,
                                       MachinesExecutionStrategies machinesExecutionStrategies,
                                       IIgnoreBonusGame startBonusGameComponent,
                                       MachinesEventAggregator machinesEventAggregator,
                                       BalanceDeltaCalculatorComponent balanceDeltaCalculator,
                                       UIFactory uiFactory,
                                       ConnectionLostErrorHandler connectionLostErrorHandler,
                                       IDynamicConfig dynamicConfig,
                                       IEventBusService eventBusService
                                       )
        {  
            Game = game;
            GameApi = gameApi;
            BetManager = betManager;
            ExecutionStrategies = executionStrategies;
            MachinesExecutionStrategies = machinesExecutionStrategies;
            StartBonusGameComponent = startBonusGameComponent;
            MachinesEventAggregator = machinesEventAggregator;
            BalanceDeltaCalculator = balanceDeltaCalculator;
            UIFactory = uiFactory;
            ConnectionLostErrorHandler = connectionLostErrorHandler;
            // The handler is initialised with whether the reconnect flow is enabled and how many
            // reconnects in a row are allowed. This Init call runs again each time a holder is
            // constructed, on whatever handler instance was passed in.
            var reconnectFlowEnabled = dynamicConfig.Get<bool>( "machines_requests:reconnect_flow_enabled" );
            var maxReconnectCount = dynamicConfig.Get<int>( "machines_requests:max_reconnects_in_row" );
            ConnectionLostErrorHandler.Init( reconnectFlowEnabled, maxReconnectCount );
            EventBusService = eventBusService;
        }
    }
}
