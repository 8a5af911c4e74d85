/*
 * Builds the feature setup context for one engine out of a context shared by several engines.
 * Execute passes the shared members on as they are and picks the engine's own entry from each
 * per-engine list by index. The new context is stored in Result, which is null until Execute runs
 * and gets a new object on each run.
 */
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands.MultiEngine
{
    // ReSharper disable once ClassNeverInstantiated.Global
    internal class MultiEngineCreateFeatureInitializeContext : ICommandWithResult<FeatureInitializeContext>
    {
        /// <summary>
        /// Index into ReelEngines, GameConfigs, IconModels, LineModels, LineRenders,
        /// ReelsIconsObjects and SlotParameters, so each of those lists needs an entry here or the
        /// lookup throws.
        /// </summary>
        private readonly int _engineIndex;
        private readonly MultiEngineFeatureInitializeContext _multiEngineFeatureInitializeContext;

        public MultiEngineCreateFeatureInitializeContext(int engineIndex, MultiEngineFeatureInitializeContext multiEngineFeatureInitializeContext)
        {
            _engineIndex = engineIndex;
            _multiEngineFeatureInitializeContext = multiEngineFeatureInitializeContext;
        }

        public void Execute()
        {
            // Arguments are positional and must keep the order of the FeatureInitializeContext
            // constructor; swapping two arguments of the same type would still compile but hand
            // the feature the wrong objects. Seven arguments are per-engine picks, and every other
            // one is the same object for all engines built from one multi-engine context.
            Result = new FeatureInitializeContext(
                _multiEngineFeatureInitializeContext.Game,
                _multiEngineFeatureInitializeContext.ResourceFactory,
                _multiEngineFeatureInitializeContext.SceneFactory,
                _multiEngineFeatureInitializeContext.SlotStateProvider,
                _multiEngineFeatureInitializeContext.ReelEngines[_engineIndex],
                _multiEngineFeatureInitializeContext.GameConfigs[_engineIndex],
                _multiEngineFeatureInitializeContext.RootScene,
                _multiEngineFeatureInitializeContext.SoundScene,
                _multiEngineFeatureInitializeContext.FeatureTopMostLayer,
                _multiEngineFeatureInitializeContext.BottomPanelLayer,
                _multiEngineFeatureInitializeContext.EventDispatcher,
                _multiEngineFeatureInitializeContext.FeatureLogWriter,
                _multiEngineFeatureInitializeContext.StartGameResponse,
                _multiEngineFeatureInitializeContext.IconModels[_engineIndex],
                _multiEngineFeatureInitializeContext.LineModels[_engineIndex],
                _multiEngineFeatureInitializeContext.LineRenders[_engineIndex],
                _multiEngineFeatureInitializeContext.ReelsIconsObjects[_engineIndex],
                _multiEngineFeatureInitializeContext.FreeSpinSoundModel,
                _multiEngineFeatureInitializeContext.RegularSpinSoundModel,
                _multiEngineFeatureInitializeContext.SlotParameters[_engineIndex],
                _multiEngineFeatureInitializeContext.BetManager,
                _multiEngineFeatureInitializeContext.StartGameConfig,
                _multiEngineFeatureInitializeContext.TickableObject,
                _multiEngineFeatureInitializeContext.PromotionRepositoryProvider,
                _multiEngineFeatureInitializeContext.TotalBetComponent,
                _multiEngineFeatureInitializeContext.JackpotComponent,
                _multiEngineFeatureInitializeContext.OfflineModeOptions,
                _multiEngineFeatureInitializeContext.EventBusPublisher);
        }

        public FeatureInitializeContext Result { get; private set; }
    }
}
