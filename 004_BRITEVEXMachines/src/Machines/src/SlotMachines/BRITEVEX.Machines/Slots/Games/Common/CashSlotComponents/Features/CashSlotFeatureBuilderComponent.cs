/*
 * Extends the multi-engine feature builder so that cash-slot features receive two extra
 * dependencies: a GenericCommandProxy and the game id. The component takes the proxy through its
 * constructor and keeps it, and forwards every other dependency to the base component. When the
 * base asks for a feature initialize context, this component builds a
 * CashSlotFeatureInitializeContext. That context gathers per-engine lists from the multi-engine
 * components, scene nodes and sound models from the game environment, bet, total-bet and jackpot
 * services, and the component itself as the log writer. It then appends the proxy, game id,
 * offline options and event publisher. Features can cast the context they receive to
 * CashSlotFeatureInitializeContext to reach the proxy and the game id.
 */
using System.Collections.Generic;
using Evtero;
using BRITEVEX.Machines.Networking.Interfaces;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.MultiEngine;
using BRITEVEX.Machines.Slots.Components.Promotions;
using BRITEVEX.Machines.Slots.Games.Common.AnimationPlayer;
using BRITEVEX.Machines.Slots.Games.Common.Features;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet.Contracts;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.Shared.GameMode;
using BRITEVEX.Machines.Slots.Info;
using EventBus;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.Features
{
    /// <summary>
    /// The only behaviour it overrides is the creation of the feature initialize context;
    /// everything else comes from MultiEngineFeatureBuilderComponent.
    /// </summary>
    internal class CashSlotFeatureBuilderComponent : MultiEngineFeatureBuilderComponent
    {
        /// <summary>
        /// Kept only so it can be put into each context built by CreateFeatureInitializeContext;
        /// the base constructor never receives it.
        /// </summary>
        private readonly GenericCommandProxy _proxy;

        /// <summary>
        /// Every parameter except proxy is forwarded to the base in the same order, so the base
        /// signature decides which collaborator each argument becomes.
        /// </summary>
        public CashSlotFeatureBuilderComponent
            (MultiEngineResponseHolderComponent multiEngineResponseHolderComponent,
             MultiEngineReelEngineComponent multiEngineReelEngineComponent,
             MultiEngineReelConfigComponent multiEngineReelConfigComponent,
             MultiEngineIconModelComponent multiEngineIconModelComponent,
             MultiEngineLineModelComponent multiEngineLineModelComponent,
             MultiEngineLineRendererComponent multiEngineLineRendererComponent,
             Game game,
             BetManager betManager,
             IStartGameConfig startGameConfig,
             AnimationPlayerComponent animationPlayerComponent,
             MultiEngineIconRenderObjectComponent multiEngineIconRenderObjectComponent,
             PromotionsRepositoryComponent promotionsRepositoryComponent,
             ICompositeTotalBet totalBetComponent,
             IJackpot jackpotComponent,
             GenericCommandProxy proxy,
             IEventBusSubscriber eventBusSubscriber,
             IEventBusPublisher eventBusPublisher)
            : base(multiEngineResponseHolderComponent,
                   multiEngineReelEngineComponent,
                   multiEngineReelConfigComponent,
                   multiEngineIconModelComponent,
                   multiEngineLineModelComponent,
                   multiEngineLineRendererComponent,
                   game,
                   betManager,
                   startGameConfig,
                   animationPlayerComponent,
                   multiEngineIconRenderObjectComponent,
                   promotionsRepositoryComponent,
                   totalBetComponent,
                   jackpotComponent,
                   eventBusSubscriber,
                   eventBusPublisher)
        {
            _proxy = proxy;
        }

        /// <summary>
        /// Each call constructs a new context object and reads the component's properties at the
        /// time of the call. These include the ReelEngines, GameConfigs, IconModels, LineModels,
        /// SlotsParams, LineRenderObjects and IconRenderObjects lists, which are handed over as
        /// they are.
        /// </summary>
        protected override IFeatureInitializeContext CreateFeatureInitializeContext()
        {
            // Arguments are positional, and several neighbours share a type. There are four
            // ContainerNode scenes (root, sounds, feature top-most, bottom panel) and two
            // IReelSoundModel values (free spin first, then regular spin). Reordering them still
            // compiles but wires the wrong node or sound model. Passing this fills the
            // IFeatureBuilderLogWriter parameter, and GameId and OfflineModeOptions are read from
            // members of this component.
            return new CashSlotFeatureInitializeContext(MultiEngineResponseHolderComponent,
                                                        MultiEngineReelEngineComponent.ReelEngines,
                                                        MultiEngineReelConfigComponent.GameConfigs,
                                                        MultiEngineIconModelComponent.IconModels,
                                                        MultiEngineLineModelComponent.LineModels,
                                                        MultiEngineReelConfigComponent.SlotsParams,
                                                        MultiEngineLineRendererComponent.LineRenderObjects,
                                                        MultiEngineIconRenderObjectComponent.IconRenderObjects,
                                                        Game,
                                                        MachinesUIFactory,
                                                        SceneFactory,
                                                        GameEnvironment.SlotState,
                                                        GameEnvironment.RootScene,
                                                        GameEnvironment.Sounds,
                                                        Scenes.FeatureTopMost,
                                                        Scenes.BottomPanelScene,
                                                        GameEnvironment.SlotEventDispatcher,
                                                        StartGameResponse,
                                                        GameEnvironment.FreeSpinSoundModel,
                                                        GameEnvironment.RegularSpinSoundModel,
                                                        BetManager,
                                                        StartGameConfig,
                                                        AnimationPlayerComponent.AnimationPlayer,
                                                        this,
                                                        GameEnvironment.TickableObject,
                                                        PromotionsRepositoryComponent,
                                                        TotalBetComponent,
                                                        JackpotComponent,
                                                        _proxy,
                                                        GameId, 
                                                        OfflineModeOptions,
                                                        EventBusPublisher);
        }
    }

    /// <summary>
    /// Carries everything MultiEngineFeatureInitializeContext carries, plus the game id and the
    /// command proxy, which the base context never receives.
    /// </summary>
    internal class CashSlotFeatureInitializeContext : MultiEngineFeatureInitializeContext
    {
        /// <summary>
        /// Both fields are readonly and assigned once in the constructor, so a feature reading them
        /// always sees the values given when the context was created.
        /// </summary>
        public readonly int GameId;
        public readonly GenericCommandProxy CommandProxy;

        /// <summary>
        /// The base call receives every argument except commandProxy and gameId, which stay on this
        /// subclass; offlineModeOptions and eventBusPublisher go to the base after
        /// jackpotComponent.
        /// </summary>
        public CashSlotFeatureInitializeContext
            (IMultiEngineResponseHolder multiEngineResponseHolder,
             IReadOnlyList<global::ReelsEngine.ReelEngine> reelEngines,
             IReadOnlyList<global::ReelsEngine.BaseGame.Config.IGameConfig> gameConfigs,
             IReadOnlyList<global::ReelsEngine.IIconModel> iconModels,
             IReadOnlyList<global::ReelsEngine.Lines.ILineModel> lineModels,
             IReadOnlyList<SlotParams> slotParameters,
             IReadOnlyList<global::ReelsEngine.ReelsSceneObjects.IReelsLinesObject> lineRenders,
             IReadOnlyList<global::ReelsEngine.ReelsSceneObjects.IReelsIconsObject> reelsIconsObjects,
             Game game,
             global::BRITEVEX.Machines.UI.MachinesUIFactory resourceFactory,
             ContentSystem.Scenes.SceneFactory sceneFactory,
             global::BRITEVEX.Machines.Slots.Components.Infra.SlotStateProvider slotStateProvider,
             Evtero.Scene.V3.ContainerNode rootScene,
             Evtero.Scene.V3.ContainerNode soundScene,
             Evtero.Scene.V3.ContainerNode featureTopMostLayer,
             Evtero.Scene.V3.ContainerNode bottomPanelScene,
             global::BRITEVEX.SlotEventDispatcher.ISlotEventDispatcher eventDispatcher,
             StartGameResponseEx startGameResponse,
             global::ReelsEngine.IReelSoundModel freeSpinSoundModel,
             global::ReelsEngine.IReelSoundModel regularSpinSoundModel,
             BetManager betManager,
             IStartGameConfig startGameConfig,
             BRITEVEX.AnimationPlayer.Contracts.IChannelControllable animationPlayer,
             IFeatureBuilderLogWriter featureLogWriter,
             UI.TickableObject tickableObject,
             IPromotionRepositoryProvider promotionRepositoryProvider,
             ICompositeTotalBet totalBetComponent,
             IJackpot jackpotComponent,
             GenericCommandProxy commandProxy,
             int gameId, OfflineModeOptions offlineModeOptions, IEventBusPublisher eventBusPublisher)
            : base(multiEngineResponseHolder,
                   reelEngines,
                   gameConfigs,
                   iconModels,
                   lineModels,
                   slotParameters,
                   lineRenders,
                   reelsIconsObjects,
                   game,
                   resourceFactory,
                   sceneFactory,
                   slotStateProvider,
                   rootScene,
                   soundScene,
                   featureTopMostLayer,
                   bottomPanelScene,
                   eventDispatcher,
                   startGameResponse,
                   freeSpinSoundModel,
                   regularSpinSoundModel,
                   betManager,
                   startGameConfig,
                   animationPlayer,
                   featureLogWriter,
                   tickableObject,
                   promotionRepositoryProvider,
                   totalBetComponent,
                   jackpotComponent, offlineModeOptions, eventBusPublisher)
        {
            // GameId holds whatever the builder component passed from its own GameId member, and
            // CommandProxy is the proxy instance that component received in its constructor.
            GameId = gameId;
            CommandProxy = commandProxy;
        }
    }
}
