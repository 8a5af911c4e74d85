namespace Evtero.Scene.V3.Widgets
{
    /// <summary>How a scroll bar's slider takes its length along the bar (SpriteContentScrollBarNode).</summary>
    public interface IScrollBarSizeStrategy
    {
        /// <summary>The slider's length from its share of the track (proportionalLength) and its length now (currentLength).</summary>
        float BarLength(float proportionalLength, float currentLength);
    }
}
