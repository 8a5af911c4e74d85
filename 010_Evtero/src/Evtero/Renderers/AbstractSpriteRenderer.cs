using Evtero.Graphics;
using Evtero.Sprite;

namespace Evtero.Renderers
{
    /// <summary>
    /// What every sprite renderer shows: a frame of a sprite frame sheet. Callers read the sheet and the frame
    /// (a scroll bar takes its size from the frame's dimension).
    /// </summary>
    public abstract class AbstractSpriteRenderer
    {
        public SpriteFrameSheet SpriteFrameSheet { get; set; }

        public int Frame { get; set; }
    }
}
