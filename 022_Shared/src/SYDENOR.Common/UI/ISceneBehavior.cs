/*
 * Behavior that is attached to a scene node, then activated; it is disposable.
 */
using Evtero.Scene.V3;
using System;

namespace SYDENOR.Common.UI
{
    public interface ISceneBehavior: IDisposable
    {
        void AttachTo(AbstractNode sceneObject);

        void Activate();
    }
}
