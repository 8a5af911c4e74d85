/*
 * Highlights the given nodes on top of a fade and removes the highlight again; it is disposable.
 */
using Evtero.Scene.V3;
using System;

namespace SYDENOR.Common.UI.Controls.V3.Factory
{
    public interface IHighlightingNodesComponent : IDisposable
    {
        void HighlightNodes(params AbstractNode[] onTopOfFadeElements);

        void RemoveHighlight();
    }
}
