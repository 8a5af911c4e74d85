/*
 * Common root of art-engine executors. It holds the shared services (event bus, frame pulse,
 * resource manager, animation manager and repository), which come either from the constructor or
 * later from Init, logs a trace line when a step starts, and resolves resource ids against the
 * current message before looking them up.
 */
using EventBus;
using Evtero;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Contract;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation;
using XLog;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Exec
{
    public abstract class BaseExec : IFeatureExecuter
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("ArtEngine");

        protected readonly IEventBusService Publisher;
        /// <summary>
        /// May be set by a subclass constructor before Init runs.
        /// </summary>
        protected IFramePulse Pulse;
        protected ResourceManager ResourceManager;
        protected AnimationManager AnimationManager;
        protected AnimationRepository AnimationRepository;

        protected BaseExec(ResourceManager resourceManager, IEventBusService publisher = null)
        {
            ResourceManager = resourceManager;
            Publisher = publisher;
        }

        public virtual void Init(IFramePulse pulse, ResourceManager resourceManager, AnimationManager animateManager, AnimationRepository animateRepository)
        {
            // Values given at construction take priority; Init only fills resources and pulse that
            // are still null, while the manager and repository are always replaced.
            Pulse = Pulse ?? pulse;
            ResourceManager = ResourceManager ?? resourceManager;
            AnimationManager = animateManager;
            AnimationRepository = animateRepository;
        }

        public virtual void Exec(AnimationContext context)
        {
            LogTrace($"{this} runs in {context.AnimId} ({context.FeatureId}, {context.Trigger})");
        }

        /// <summary>
        /// resId is first rewritten with ModifyName using the message, then fetched as type T;
        /// without a ResourceManager this throws rather than returning null.
        /// </summary>
        protected T GetResource<T>(string resId, IDataMessage message) where T : class
        {
            if (ResourceManager == null)
                throw new ArtEngineException($"{GetType().Name}: no resources to find '{resId}' in");
            return ResourceManager.Get<T>(resId.ModifyName(message));
        }

        protected void LogTrace(string message)
        {
            Log.Trace(message);
        }

        public virtual void Dispose()
        {
        }
    }
}
