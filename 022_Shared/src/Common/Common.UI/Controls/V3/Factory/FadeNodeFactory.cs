/*
 * Creates fade nodes with id fadeNode and draw order 1000, using a fade of 0.6 unless another is
 * given. HighlightingNodesComponent adds that draw order to the nodes it lifts above the fade.
 */
using Evtero;
using Evtero.Ext.Scene;

namespace SYDENOR.Common.UI.Controls.V3.Factory
{
    public class FadeNodeFactory : IFadeNodeFactory
    {
        public const float DefaultFade = 0.6f;
        
        private const int DefaultDrawOrder = 1000;
        
        private readonly Game _game;

        public FadeNodeFactory(Game game)
        {
            _game = game;
        }

        public FadeNode Create(float fade = DefaultFade)
        {
            var node = new FadeNode(_game, fade) {Id = "fadeNode", DrawOrder = DefaultDrawOrder};
            return node;
        }
    }
}
