/*
 * Identifies an icon by reel, line and drawable index, together with animation and win-sound
 * flags.
 */
namespace ReelsEngine.BaseGame
{
    public class IconIndex
    {
        public int Reel;
        public int Line;
        public int DrawableIndex;
        public bool IsAnimated;
        public bool WinSound;

        public IconIndex(int reel, int line, int drawableIndex, bool isAnimated = true, bool winSound = false)
        {
            WinSound = winSound;
            Reel = reel;
            Line = line;
            DrawableIndex = drawableIndex;
            IsAnimated = isAnimated;
        }

        /// <summary>
        /// Equality ignores IsAnimated and WinSound. The fields are mutable, so they must stay
        /// unchanged while the object sits in a hash collection.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as IconIndex;
            return other != null && other.Reel == Reel && other.Line == Line && other.DrawableIndex == DrawableIndex;
        }

        public override int GetHashCode()
        {
            // Example: for (1, 2, 3), 397 ^ 2 = 399, then 399 * 397 = 158403, and 158403 ^ 3 =
            // 158400.
            return (Reel * 397 ^ Line) * 397 ^ DrawableIndex;
        }
    }
}
