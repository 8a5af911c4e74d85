/*
 * Creates a highlighting component for a given container. Every component it creates shares the
 * single fade node factory given to this factory's constructor.
 */
using Evtero.Scene.V3;

namespace SYDENOR.Common.UI.Controls.V3.Factory
{
    public class HighlightingNodesComponentFactory : IHighlightingNodesComponentFactory
    {
        private readonly IFadeNodeFactory _fadeNodeFactory;

        public HighlightingNodesComponentFactory(IFadeNodeFactory fadeNodeFactory)
        {
            _fadeNodeFactory = fadeNodeFactory;
        }

        public IHighlightingNodesComponent Create(ContainerNode mainContainer)
        {
            return new HighlightingNodesComponent(mainContainer, _fadeNodeFactory);
        }
    }
}
