/*
 * Base state for sprite renderers: the frame sheet and the current frame index.
 */
using Evtero.Sprite;

namespace Evtero.Renderers
{
    public abstract class AbstractSpriteRenderer
    {
        public SpriteFrameSheet SpriteFrameSheet { get; set; }

        public int Frame { get; set; }
    }
}
