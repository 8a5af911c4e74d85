/*
 * Carries a reel number, icon position, icon index and animation number as read-only integers.
 */
namespace ReelsEngine
{
    public interface IReelActivatorParameters
    {
        int ReelNumber { get; }
        int IconPosition { get; }
        int IconIndex { get; }
        int AnimationNumber { get; }
    }
}
