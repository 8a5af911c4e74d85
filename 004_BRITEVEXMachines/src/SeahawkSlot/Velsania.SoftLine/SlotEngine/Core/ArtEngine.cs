/*
 * Builds and holds the art engine's resource manager and animation manager from a context supplied
 * by Init. PrepareResource loads art into the root and popup scenes, then registers the executor
 * maps of a base collection and a machine collection with the parser. It then binds the parser to
 * the animation manager and parses the context's animation config into feature executers. Init
 * must come before PrepareResource, and CreatExecutes needs PrepareResource to have created the
 * parser.
 */
using System.Collections.Generic;
using System.Threading;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Contract;
using Evtero.Components;
using BRITEVEX.RemoteResourcesExtensions.Assets;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Core
{
    public class ArtEngine
    {
        private readonly IDataBuilder _builder;

        private ArtEngineContext _context;
        private IRemoteAssetsHandler _assetsHandler;

        /// <summary>
        /// These stay null until PrepareResource runs.
        /// </summary>
        public AnimationManager AnimationManager;
        public ResourceManager ResourceManager;
        public ConfAnimationParser AnimationParser { get; private set; }

        public ArtEngine(IDataBuilder builder)
        {
            _builder = builder;
        }

        public void Init(ArtEngineContext context, IRemoteAssetsHandler assetsHandler)
        {
            _context = context;
            _assetsHandler = assetsHandler;
        }

        public void PrepareResource(CancellationToken token)
        {
            ResourceManager = new ResourceManager(_context.SceneFactory);
            // Art is loaded first because both executor collections below receive this resource
            // manager.
            ResourceManager.LoadArt(_context.ConfDataRes, _context.RootScene, _context.PopupsRootScene, _assetsHandler, token);

            var animationRepository = new AnimationRepository(_context.DisposeToken);
            AnimationManager = new AnimationManager();
            AnimationParser = new ConfAnimationParser();

            var baseExecutorCollection = new BaseExecutorCollection();
            baseExecutorCollection.Init(_context.GameEnvironment.RootScene.Game.FramePulse, ResourceManager, _context.GameViewContext,
                animationRepository, _context.EventBus, _context.MachinePopupSharingSettings);

            // Both executor maps are added before the parser is initialised and used, so the
            // config can refer to executors from either collection.
            AnimationParser.AddConfExec(baseExecutorCollection.GetExecutorMap(_builder));

            var machineExecutorCollection = new MachineExecutorCollection();
            // Both getter functions are invoked once here, so the collection keeps the values they
            // return at this moment.
            machineExecutorCollection.Init(_context.GameId, _context.GameEnvironment.RootScene.Game.FramePulse,
                ResourceManager, _context.LoadingOverlayFactory, _context.GameViewContext,
                _context.EventBus, _context.GameApi, _context.ExecutionStrategies,
                _context.MachinesExecutionStrategies, _context.BalanceProvider,
                _context.GetReelEnginesFunc.Invoke(), _context.GetSlotEventDispatcherFunc.Invoke());

            AnimationParser.AddConfExec(machineExecutorCollection.GetExecutorMap(_builder));

            AnimationParser.Init(AnimationManager);

            // The same parsing that AutomationApi reuses later to swap in new executers at run
            // time.
            var features = CreatExecutes(_context.ConfDataAnim);
            AnimationManager.Init(features);
        }

        public Dictionary<string, IFeatureExecuter> CreatExecutes(object json)
        {
            // Throws if called before PrepareResource, because AnimationParser is still null.
            return AnimationParser.CreatExecutes(json);
        }
    }
}
