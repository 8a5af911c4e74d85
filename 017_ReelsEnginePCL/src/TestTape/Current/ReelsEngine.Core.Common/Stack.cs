/*
 * Defines Stack as a Symbol subtype that only forwards index, height and width.
 */
namespace ReelsEngine
{
    public class Stack : Symbol
    {
        public Stack(int index, int height, int width) : base(index, height, width)
        {
        }
    }
}
