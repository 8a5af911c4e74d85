/*
 * Shows a child node within a view and returns an IDisposable.
 */
using Evtero.Scene.V3;
using System;

namespace SYDENOR.Common.UI
{
    public interface IShowingBehavior<in TScene> where TScene: AbstractNode
    {
        IDisposable Show(TScene view, TScene child);
    }
}
