/*
 * Read-only bundle of what feature code gets at initialization: log writer, bet and slot state
 * access, start-game config and response, event dispatch and bus publishing, scene creation, sound
 * models for free and regular spins, one shared random source, total-bet and jackpot components,
 * offline mode options, and per-game-field lists of reel engines, configs, icon and line models,
 * slot parameters and renderers.
 */
using System.Collections.Generic;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.Lines;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet.Contracts;
using BRITEVEX.Machines.Slots.Info;
using BRITEVEX.Machines.Networking.Interfaces;
using BRITEVEX.Machines.Networking.Model;
using SM.ReelsEngine;
using BRITEVEX.Shared.GameMode;
using BRITEVEX.SlotEventDispatcher;
using ContentSystem.Scenes;
using EventBus;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent
{
    public interface IFeatureInitializeDataContext
    {
        IFeatureBuilderLogWriter FeatureLogWriter { get; }
        BetManager BetManager { get; }
        SlotStateProvider SlotStateProvider { get; }
        IStartGameConfig StartGameConfig { get; }
        ISlotEventDispatcher EventDispatcher { get; }
        SceneFactory SceneFactory { get; }
        global::ReelsEngine.IReelSoundModel FreeSpinSoundModel { get; }
        global::ReelsEngine.IReelSoundModel RegularSpinSoundModel { get; }
        System.Random Random { get; }
        ICompositeTotalBet TotalBetComponent { get; }
        IJackpot JackpotComponent { get; }
        StartGameResponseEx StartGameResponse { get; }
        /// <summary>
        /// These lists are read-only to callers, and nothing in the signatures ties their lengths
        /// or index order to one another.
        /// </summary>
        IReadOnlyList<ReelEngine> ReelEngines { get; }
        IReadOnlyList<IGameConfig> GameConfigs { get; }
        IReadOnlyList<IIconModel> IconModels { get; }
        IReadOnlyList<ILineModel> LineModels { get; }
        IReadOnlyList<SlotParams> SlotParameters { get; }
        IReadOnlyList<IReelsLinesObject> LineRenders { get; }
        IReadOnlyList<IReelsIconsObject> ReelsIconsObjects { get; }
        OfflineModeOptions OfflineModeOptions { get; }
        IEventBusPublisher EventBusPublisher { get; }
    }
}
