/*
 * Builds an image stream node for a given game.
 */
using Evtero;

namespace SYDENOR.Common.UI.Controls.V3.Factory
{
    public interface IImageStreamNodeFactory
    {
        ImageStreamNode Build(Game game);
    }
}
