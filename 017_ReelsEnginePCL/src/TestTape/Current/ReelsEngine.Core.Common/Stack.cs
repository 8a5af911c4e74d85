namespace ReelsEngine
{
    /// <summary>
    /// A stacked symbol: the symbol's single icons standing one above another (height lines, width reels), so it has no
    /// icon of its own in the art (the symbol icon models pass it over when they gather the big symbols' icons).
    /// </summary>
    public class Stack : Symbol
    {
        public Stack(int index, int height, int width) : base(index, height, width)
        {
        }
    }
}
