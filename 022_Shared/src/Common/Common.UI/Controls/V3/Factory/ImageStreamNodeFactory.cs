/*
 * Builds a new ImageStreamNode for the given game on each call.
 */
using Evtero;

namespace SYDENOR.Common.UI.Controls.V3.Factory
{
    public class ImageStreamNodeFactory : IImageStreamNodeFactory
    {
        public ImageStreamNode Build(Game game)
        {
            return new ImageStreamNode(game);
        }
    }
}
