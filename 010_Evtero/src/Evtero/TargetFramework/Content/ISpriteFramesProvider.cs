/*
 * Supplies an array of sprite frames together with the name of the texture they belong to.
 */
using Evtero.Graphics;

namespace Evtero.Content
{
    public interface ISpriteFramesProvider
    {
        string TextureName { get; }
        SpriteFrame[] GetSpriteFrames();
    }
}
