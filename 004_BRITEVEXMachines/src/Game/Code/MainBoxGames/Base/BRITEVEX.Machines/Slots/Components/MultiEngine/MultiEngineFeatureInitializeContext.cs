/*
 * Bundles everything a multi-engine feature needs at initialization into one immutable object,
 * exposed through the three initialize-context interfaces. These are the shared multi-engine
 * response holder, per-engine lists (reel engines, configs, icon and line models, slot params,
 * line renders, icon objects), scene containers, sound models, bet and jackpot components, event
 * dispatch and publishing, and the start-game response and config. The constructor copies each
 * argument into a field or property, and nothing changes afterwards: setters are private or
 * absent. Random is the one value not held here; it is read from Game each time.
 */
using System;
using System.Collections.Generic;
using EventBus;
using Evtero;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.Lines;
using BRITEVEX.AnimationPlayer.Contracts;
using BRITEVEX.Machines.Networking.Interfaces;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.Slots.Info;
using BRITEVEX.Machines.Slots.Components.MultiEngine;
using BRITEVEX.Machines.Slots.Components.Promotions;
using BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.Features;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared.GameMode;
using BRITEVEX.SlotEventDispatcher;
using ContentSystem.Scenes;
using Evtero.Scene.V3;
using BRITEVEX.Machines.Slots.Components.Infra;
using SM.ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Dto.MultiEngine
{
	/// <summary>
	/// The class has no access modifier, so it is internal and only usable within this assembly.
	/// </summary>
	class MultiEngineFeatureInitializeContext : IFeatureInitializeContext, IFeatureInitializeDataContext, IFeatureInitializeResourceContext
	{
		/// <summary>
		/// This one holder is shared by every engine, unlike the per-engine lists below.
		/// </summary>
		public readonly IMultiEngineResponseHolder MultiEngineResponseHolder;

		/// <summary>
		/// Each per-engine collection is stored as its own list, and nothing here checks that their
		/// counts match.
		/// </summary>
		public IReadOnlyList<ReelEngine> ReelEngines { get; }
		public IReadOnlyList<IGameConfig> GameConfigs { get; }
		public IReadOnlyList<IIconModel> IconModels { get; }
		public IReadOnlyList<ILineModel> LineModels { get; }
		public IReadOnlyList<SlotParams> SlotParameters { get; }
		public IReadOnlyList<IReelsLinesObject> LineRenders { get; }
		public IReadOnlyList<IReelsIconsObject> ReelsIconsObjects { get; }
		public readonly Game Game;
		public readonly MachinesUIFactory ResourceFactory;
		public readonly IChannelControllable AnimationPlayer;
		public readonly TickableObject TickableObject;
		public readonly IPromotionRepositoryProvider PromotionRepositoryProvider;
		public OfflineModeOptions OfflineModeOptions { get; }

		/// <summary>
		/// Arguments are stored without null checks, so a null reaches whichever feature later
		/// reads that member. bottomPanelScene is exposed as BottomPanelLayer, and options as
		/// OfflineModeOptions.
		/// </summary>
		public MultiEngineFeatureInitializeContext(
			IMultiEngineResponseHolder multiEngineResponseHolder,
			IReadOnlyList<ReelEngine> reelEngines,
			IReadOnlyList<IGameConfig> gameConfigs,
			IReadOnlyList<IIconModel> iconModels,
			IReadOnlyList<ILineModel> lineModels,
			IReadOnlyList<SlotParams> slotParameters,
			IReadOnlyList<IReelsLinesObject> lineRenders, 
			IReadOnlyList<IReelsIconsObject> reelsIconsObjects, 
			Game game,
			MachinesUIFactory resourceFactory,
			SceneFactory sceneFactory,
			SlotStateProvider slotStateProvider,
			ContainerNode rootScene,
			ContainerNode soundScene,
			ContainerNode featureTopMostLayer,
			ContainerNode bottomPanelScene,
			ISlotEventDispatcher eventDispatcher,
			StartGameResponseEx startGameResponse,
			IReelSoundModel freeSpinSoundModel,
			IReelSoundModel regularSpinSoundModel,
			BetManager betManager,
			IStartGameConfig startGameConfig,
			IChannelControllable animationPlayer,
			IFeatureBuilderLogWriter featureLogWriter,
			TickableObject tickableObject,
			IPromotionRepositoryProvider promotionRepositoryProvider,
			ICompositeTotalBet totalBetComponent,
			IJackpot jackpotComponent,
			OfflineModeOptions options,
			IEventBusPublisher eventBusPublisher)
		{
			OfflineModeOptions = options;
			MultiEngineResponseHolder = multiEngineResponseHolder;
			ReelEngines = reelEngines;
			GameConfigs = gameConfigs;
			IconModels = iconModels;
			LineModels = lineModels;
			SlotParameters = slotParameters;
			Game = game;

			ResourceFactory = resourceFactory;
			SceneFactory = sceneFactory;
			SlotStateProvider = slotStateProvider;
			RootScene = rootScene;
			SoundScene = soundScene;
			FeatureTopMostLayer = featureTopMostLayer;
			BottomPanelLayer = bottomPanelScene;
			EventDispatcher = eventDispatcher;
			StartGameResponse = startGameResponse;
			LineRenders = lineRenders;
			FreeSpinSoundModel = freeSpinSoundModel;
			RegularSpinSoundModel = regularSpinSoundModel;
			BetManager = betManager;
			StartGameConfig = startGameConfig;
			AnimationPlayer = animationPlayer;
			FeatureLogWriter = featureLogWriter;
			TickableObject = tickableObject;
			PromotionRepositoryProvider = promotionRepositoryProvider;
			ReelsIconsObjects = reelsIconsObjects;
			TotalBetComponent = totalBetComponent;
			JackpotComponent = jackpotComponent;
			EventBusPublisher = eventBusPublisher;
		}


		/// <summary>
		/// Setters are private but only the constructor assigns them, so values stay fixed for the
		/// object's lifetime.
		/// </summary>
		public ContainerNode RootScene { get; private set; }
		public ContainerNode FeatureTopMostLayer { get; }
		public ContainerNode BottomPanelLayer { get; }
		public ContainerNode SoundScene { get; private set; }
		public IFeatureBuilderLogWriter FeatureLogWriter { get; private set; }
		public BetManager BetManager { get; private set; }
		public SlotStateProvider SlotStateProvider { get; private set; }
		public IStartGameConfig StartGameConfig { get; private set; }
		public ISlotEventDispatcher EventDispatcher { get; private set; }
		public SceneFactory SceneFactory { get; private set; }
		public IReelSoundModel FreeSpinSoundModel { get; private set; }
		public IReelSoundModel RegularSpinSoundModel { get; private set; }
		/// <summary>
		/// Reads Game.Random on every access rather than caching it, so it always reflects the
		/// Game's current instance and requires Game to be non-null.
		/// </summary>
		public Random Random { get { return Game.Random; } }
		public ICompositeTotalBet TotalBetComponent { get; private set; }
		public IJackpot JackpotComponent { get; private set; }
		public StartGameResponseEx StartGameResponse { get; private set; }
		public IEventBusPublisher EventBusPublisher { get; }
	}
}
