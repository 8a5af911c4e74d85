/*
 * Creates a sprite frame sheet from a stream.
 */
using System.IO;
using Evtero.Sprite;

namespace SYDENOR.Common.View.Sprite
{
    public interface ISpriteFrameSheetFactory
    {
        SpriteFrameSheet Create(Stream stream);
    }
}
