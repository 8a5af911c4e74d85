/*
 * Extends the base feature builder for machines that run several reel engines at once. The
 * constructor keeps seven multi-engine components in fields and forwards the shared services to
 * the base, which also receives the reel config component. When an initialize context is
 * requested, the override bundles each component's per-engine collections with the inherited
 * environment, scenes, bet, animation, promotion, jackpot and event bus members into one
 * multi-engine context.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features
{
    using CompositeTotalBet.Contracts;
    using global::EventBus;
    using Dto.MultiEngine;
    using FeatureEvent;
    using Networking.Interfaces;
    using Evtero;
    using Evtero.Components;
    using AnimationPlayer;
    using global::BRITEVEX.Machines.Slots.Components.MultiEngine;
    using global::BRITEVEX.Machines.Slots.Components.Promotions;
    using BetManager = global::BRITEVEX.Machines.BetManager;

    public class MultiEngineFeatureBuilderComponent : FeatureBuilderComponent
    {
        /// <summary>
        /// Passed whole into the context rather than as a collection, so the context holds the
        /// component itself.
        /// </summary>
        protected readonly MultiEngineResponseHolderComponent MultiEngineResponseHolderComponent;
        /// <summary>
        /// Only its ReelEngines collection is read, and only when a context is created.
        /// </summary>
        protected readonly MultiEngineReelEngineComponent MultiEngineReelEngineComponent;
        /// <summary>
        /// Also handed to the base as its last constructor argument; its GameConfigs and
        /// SlotsParams both feed the context.
        /// </summary>
        protected readonly MultiEngineReelConfigComponent MultiEngineReelConfigComponent;
        /// <summary>
        /// The icon model, line model, line renderer and icon render object components each
        /// contribute exactly one collection to the context.
        /// </summary>
        protected readonly MultiEngineIconModelComponent MultiEngineIconModelComponent;
        protected readonly MultiEngineLineModelComponent MultiEngineLineModelComponent;
        protected readonly MultiEngineLineRendererComponent MultiEngineLineRendererComponent;
        protected readonly MultiEngineIconRenderObjectComponent MultiEngineIconRenderObjectComponent;

        /// <summary>
        /// Of the sixteen parameters, ten go to the base and seven are kept in fields here; the
        /// reel config component is the one in both sets.
        /// </summary>
        public MultiEngineFeatureBuilderComponent(MultiEngineResponseHolderComponent multiEngineResponseHolderComponent, 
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
                                                  IEventBusSubscriber eventBusSubscriber, 
                                                  IEventBusPublisher eventBusPublisher) : base(game, 
                                                                                               betManager, 
                                                                                               startGameConfig, 
                                                                                               animationPlayerComponent, 
                                                                                               promotionsRepositoryComponent,
                                                                                               totalBetComponent,
                                                                                               jackpotComponent,
                                                                                               eventBusSubscriber,
                                                                                               eventBusPublisher,
                                                                                               multiEngineReelConfigComponent)
        {
            MultiEngineResponseHolderComponent = multiEngineResponseHolderComponent;
            MultiEngineReelEngineComponent = multiEngineReelEngineComponent;
            MultiEngineReelConfigComponent = multiEngineReelConfigComponent;
            MultiEngineIconModelComponent = multiEngineIconModelComponent;
            MultiEngineLineModelComponent = multiEngineLineModelComponent;
            MultiEngineLineRendererComponent = multiEngineLineRendererComponent;
            MultiEngineIconRenderObjectComponent = multiEngineIconRenderObjectComponent;
        }

        /// <summary>
        /// Overrides the base context factory; each call builds a new context from the current
        /// state of the components and inherited members.
        /// </summary>
        protected override IFeatureInitializeContext CreateFeatureInitializeContext()
        {
            // The collections are read through the component properties at the moment of the call,
            // so the context gets whatever they hold then, not what they held at construction. The
            // arguments are positional, so adding or reordering one must follow the context
            // constructor's parameter order. The animation player component contributes only its
            // AnimationPlayer, while the promotions, total bet and jackpot components go in whole,
            // and this builder passes itself as well.
            return new MultiEngineFeatureInitializeContext(MultiEngineResponseHolderComponent, 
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
                                                           OfflineModeOptions, 
                                                           EventBusPublisher);
        }
    }
}
