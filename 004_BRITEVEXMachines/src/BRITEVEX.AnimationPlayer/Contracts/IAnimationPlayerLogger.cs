/*
 * Sink for the text messages the animation player writes to its log.
 */
namespace BRITEVEX.AnimationPlayer.Contracts
{
    public interface IAnimationPlayerLogger
    {
        void Log(string logText);
    }
}
