/*
 * Scroll directions start at 1, so default(ParallaxScrollDirection) is 0 and has no name;
 * RectangleDto holds the integer fields x, y, w and h.
 */
namespace SYDENOR.Common.View.ParallaxLayout.Data
{

    public enum ParallaxScrollDirection
    {
        LeftRight = 1,
        RightLeft,
        TopBottom,
        BottomTop
    }

    public struct RectangleDto
    {
        public int x;
        public int y;
        public int w;
        public int h;
    }
}
