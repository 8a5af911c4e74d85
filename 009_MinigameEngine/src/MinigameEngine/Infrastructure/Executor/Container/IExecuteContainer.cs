/*
 * Contract for an execute entry loaded from XML that can produce runnable once-executes for a
 * scene, a round message and a resource manager.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Scene;
using MinigameEngine.Infrastructure.Executor.OnceExecute;
using MinigameEngine.Infrastructure.Interface;
using MinigameEngine.Infrastructure.Messaging;

namespace MinigameEngine.Infrastructure.Executor.Container
{
    public interface IExecuteContainer
    {
        ExecuteType Type { get; }

        bool IsInitial { get; set; }

        void Load(XmlNode element);

        IEnumerable<IOnceExecute> GetExecutor(SceneObject scene, IRoundMessage message, IResourceManager resourceManager);
    }
}
