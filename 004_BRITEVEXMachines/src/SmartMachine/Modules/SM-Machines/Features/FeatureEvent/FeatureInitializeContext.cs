/*
 * Carries what a feature needs at initialization: the game, factories, scenes and layers, reel
 * engine, configs, models, renderers, sound models, bet and jackpot components, start-game data
 * and event channels. It is filled in the constructor and only read afterwards, since every setter
 * is private or absent. Each per-engine object is exposed twice: as a single field and as the sole
 * element of a matching list. Code that walks the lists and code that reads the single fields
 * therefore see the same instances.
 */
using System;
using System.Collections.Generic;
using EventBus;
using Evtero;
using Evtero.Scene.V3;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.Slots.Info;
using BRITEVEX.Machines.Slots.Components.Promotions;
using BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet.Contracts;
using BRITEVEX.Machines.UI;
using BRITEVEX.SlotEventDispatcher;
using ContentSystem.Scenes;
using ReelsEngine.BaseGame.Config;
using BRITEVEX.Machines.Networking.Interfaces;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Resources;
using SM.ReelsEngine;
using BRITEVEX.Shared.GameMode;
using ReelsEngine;
using ReelsEngine.Lines;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent
{
    public class FeatureInitializeContext : FeatureInitializeContextBase, IFeatureInitializeContext, IFeatureInitializeDataContext,
        IFeatureInitializeResourceContext
    {
        public IFeatureBuilderLogWriter FeatureLogWriter { get; private set; }

        public BetManager BetManager { get; private set; }

        public SlotStateProvider SlotStateProvider { get; private set; }

        public IStartGameConfig StartGameConfig { get; private set; }
        public ISlotEventDispatcher EventDispatcher { get; private set; }

        public SceneFactory SceneFactory { get; private set; }

        /// <summary>
        /// Two sound models are kept, one for free spins and one for regular spins; this class only
        /// stores them and never picks between them.
        /// </summary>
        public IReelSoundModel FreeSpinSoundModel { get; private set; }

        public IReelSoundModel RegularSpinSoundModel { get; private set; }

        /// <summary>
        /// Reads Game.Random on every access instead of storing it, so it follows the Game's
        /// current generator; it throws NullReferenceException if game was null.
        /// </summary>
        public Random Random { get { return Game.Random; } }

        public ICompositeTotalBet TotalBetComponent { get; private set; }

        public IJackpot JackpotComponent { get; private set; }
        public IEventBusPublisher EventBusPublisher { get; }

        public readonly ReelEngine ReelEngine;
        public readonly IGameConfig GameConfig;

        public readonly IIconModel IconModel;
        public readonly ILineModel LineModel;
        public readonly SlotParams SlotParams;
        public readonly Game Game;

        public readonly MachinesUIFactory ResourceFactory;
        public readonly IReelsLinesObject LineRenderObject;
        public readonly IReelsIconsObject IconRenderObject;

        public readonly TickableObject TickableObject;
        public ContainerNode SoundScene { get; private set; }
        public ContainerNode RootScene { get; private set; }
        public ContainerNode FeatureTopMostLayer { get; }
        public ContainerNode BottomPanelLayer { get; }
        /// <summary>
        /// The start-game response given at construction; nothing in this class updates it later.
        /// </summary>
        public StartGameResponseEx StartGameResponse { get; private set; }


        public readonly IPromotionRepositoryProvider PromotionRepositoryProvider;

        /// <summary>
        /// Each of these lists holds exactly one element, the same instance kept in the matching
        /// single field. For example, ReelEngines[0] is ReelEngine and IconModels[0] is IconModel.
        /// </summary>
        public IReadOnlyList<ReelEngine> ReelEngines { get; private set; }
        public IReadOnlyList<IGameConfig> GameConfigs { get; private set; }
        public IReadOnlyList<IIconModel> IconModels { get; private set; }
        public IReadOnlyList<ILineModel> LineModels { get; private set; }
        public IReadOnlyList<SlotParams> SlotParameters { get; private set; }
        public IReadOnlyList<IReelsLinesObject> LineRenders { get; private set; }
        public IReadOnlyList<IReelsIconsObject> ReelsIconsObjects { get; private set; }

        public readonly OfflineModeOptions Options;
        private OfflineModeOptions _offlineModeOptions;
        /// <summary>
        /// Returns the options argument given to the constructor.
        /// </summary>
        public OfflineModeOptions OfflineModeOptions => _offlineModeOptions;

        /// <summary>
        /// No argument is checked for null; every value is stored exactly as given.
        /// </summary>
        public FeatureInitializeContext(
            Game game,
            MachinesUIFactory resourceFactory,
            SceneFactory sceneFactory,
            SlotStateProvider slotStateProvider,
            ReelEngine reelEngine,
            IGameConfig gameConfig,
            ContainerNode rootScene,
            ContainerNode soundScene,
            ContainerNode featureTopMostLayer, 
            ContainerNode bottomPanelLayer,
            ISlotEventDispatcher eventDispatcher,
            IFeatureBuilderLogWriter featureLogWriter,
            StartGameResponseEx startGameResponse,
            IIconModel iconModel,
            ILineModel lineModel,
            IReelsLinesObject lineRenderObject,
            IReelsIconsObject iconRenderObject,
            IReelSoundModel freeSpinSoundModel,
            IReelSoundModel regularSpinSoundModel,
            SlotParams slotParam,
            BetManager betManager,
            IStartGameConfig startGameConfig,
            TickableObject tickableObject,
            IPromotionRepositoryProvider promotionRepositoryProvider,
            ICompositeTotalBet totalBetComponent,
            IJackpot jackpotComponent,
            OfflineModeOptions options,
            IEventBusPublisher eventBusPublisher)
        {
            this.Game = game;
            this.ResourceFactory = resourceFactory;
            this.SceneFactory = sceneFactory;
            this.SlotStateProvider = slotStateProvider;
            this.ReelEngine = reelEngine;
            _offlineModeOptions = options;
            
            // A null engine or model still yields a one-element list holding null, never an empty
            // list, so Count stays 1. Fresh lists are created for each instance, so separate
            // contexts never share them.
            ReelEngines = new List<ReelEngine>() { reelEngine };
            GameConfigs = new List<IGameConfig>() { gameConfig };
            IconModels = new List<IIconModel>() { iconModel };
            LineModels = new List<ILineModel>() { lineModel };
            SlotParameters = new List<SlotParams>() { slotParam };
            LineRenders = new List<IReelsLinesObject>() { lineRenderObject };
            ReelsIconsObjects = new List<IReelsIconsObject>() { iconRenderObject };

            this.GameConfig = gameConfig;
            this.RootScene = rootScene;
            this.SoundScene = soundScene;
            this.FeatureTopMostLayer = featureTopMostLayer;
            this.BottomPanelLayer = bottomPanelLayer;
            this.EventDispatcher = eventDispatcher;
            this.FeatureLogWriter = featureLogWriter;
            this.StartGameResponse = startGameResponse;
            this.IconModel = iconModel;
            this.LineModel = lineModel;
            this.LineRenderObject = lineRenderObject;
            this.IconRenderObject = iconRenderObject;
            this.FreeSpinSoundModel = freeSpinSoundModel;
            this.RegularSpinSoundModel = regularSpinSoundModel;
            this.SlotParams = slotParam;
            this.BetManager = betManager;
            this.StartGameConfig = startGameConfig;
            this.TickableObject = tickableObject;
            this.PromotionRepositoryProvider = promotionRepositoryProvider;
            this.TotalBetComponent = totalBetComponent;
            this.JackpotComponent = jackpotComponent;
            this.EventBusPublisher = eventBusPublisher;
        }
    }

    /// <summary>
    /// Empty base with only a parameterless constructor; it adds no state or behaviour to
    /// FeatureInitializeContext.
    /// </summary>
    public class FeatureInitializeContextBase
    {
        public FeatureInitializeContextBase()
        {
        }
    }
}
