namespace Evtero.Scene.V3.Widgets
{
    /// <summary>The slider keeps the length it was given (its art's size) however long the content is; only its place moves.</summary>
    public class FixedStrategy : IScrollBarSizeStrategy
    {
        public float BarLength(float proportionalLength, float currentLength)
        {
            return currentLength > 0 ? currentLength : proportionalLength;
        }
    }
}
