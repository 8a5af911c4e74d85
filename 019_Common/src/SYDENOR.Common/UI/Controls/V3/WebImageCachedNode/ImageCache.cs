/*
 * Immutable pairing of a source URL with the sprite frame sheet loaded from it.
 */
namespace SYDENOR.Common.UI.Controls.V3.WebImageCachedNode
{
    public class ImageCache
    {
        public readonly string Url;
        public readonly SpriteFrameSheet SpriteFrameSheet;

        public ImageCache(string url, SpriteFrameSheet spriteFrameSheet)
        {
            Url = url;
            SpriteFrameSheet = spriteFrameSheet;
        }
    }
}
