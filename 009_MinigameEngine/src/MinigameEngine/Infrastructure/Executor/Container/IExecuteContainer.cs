using System.Collections.Generic;
using Evtero;
using Evtero.Scene;
using MinigameEngine.Infrastructure.Executor.OnceExecute;
using MinigameEngine.Infrastructure.Interface;
using MinigameEngine.Infrastructure.Messaging;

namespace MinigameEngine.Infrastructure.Executor.Container
{
    /// <summary>An action of a round's Execute section as read from the xml; makes the executes that run it for a message.</summary>
    public interface IExecuteContainer
    {
        ExecuteType Type { get; }

        bool IsInitial { get; set; }

        void Load(XmlNode element);

        IEnumerable<IOnceExecute> GetExecutor(SceneObject scene, IRoundMessage message, IResourceManager resourceManager);
    }
}
