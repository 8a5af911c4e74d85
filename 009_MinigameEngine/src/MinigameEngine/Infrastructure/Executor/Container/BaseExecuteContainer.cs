/*
 * Base of the execute containers. Each is set up once from an XML element through Load, then asked
 * by GetExecutor for the steps to run on a scene for a round message. GetExecutor stores the
 * resource manager, wraps the message in a MessageContext and hands both to the subclass's
 * GetExecutorCore. The stored manager is replaced on every call.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Scene;
using MinigameEngine.Infrastructure.Executor.Message;
using MinigameEngine.Infrastructure.Executor.OnceExecute;
using MinigameEngine.Infrastructure.Interface;
using MinigameEngine.Infrastructure.Messaging;

namespace MinigameEngine.Infrastructure.Executor.Container
{
    public abstract class BaseExecuteContainer : IExecuteContainer
    {
        private bool _isInitial;

        protected BaseExecuteContainer(ExecuteType type)
        {
            Type = type;
        }

        public ExecuteType Type { get; private set; }

        public bool IsInitial
        {
            get { return _isInitial; }
            set { _isInitial = value; }
        }

        public bool Loop { get; set; }

        protected IResourceManager ResourceManager { get; private set; }

        public virtual void Load(XmlNode element)
        {
            // Only the attribute's presence counts, so loop="false" still sets Loop to true.
            Loop = element.Attribute("loop") != null;
        }

        public IEnumerable<IOnceExecute> GetExecutor(SceneObject scene, IRoundMessage message, IResourceManager resourceManager)
        {
            ResourceManager = resourceManager;
            return GetExecutorCore(scene, new MessageContext(message));
        }

        protected abstract IEnumerable<IOnceExecute> GetExecutorCore(SceneObject scene, MessageContext context);
    }
}
