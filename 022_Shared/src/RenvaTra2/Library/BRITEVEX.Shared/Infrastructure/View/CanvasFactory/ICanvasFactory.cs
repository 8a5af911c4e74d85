/*
 * Disposable factory that returns a container node for a draw order.
 */
using System;
using Evtero.Scene.V3;

namespace SYDENOR.Common.View.CanvasFactory
{
    public interface ICanvasFactory : IDisposable
    {
        ContainerNode ResolveContainer(int drawOrder);
    }
}
