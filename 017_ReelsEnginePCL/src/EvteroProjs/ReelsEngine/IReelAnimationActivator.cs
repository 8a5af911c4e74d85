/*
 * Starts and stops reel animations from a parameter set, reports an animation's duration, and
 * holds a settable ReelEngine reference.
 */
namespace ReelsEngine
{
    public interface IReelAnimationActivator
    {
        ReelEngine Engine { get; set; }
        void Start(IReelActivatorParameters parameters);
        void Stop(IReelActivatorParameters parameters);
        float AnimationDuration(IReelActivatorParameters parameters);
    }
}
