/*
 * Per-icon operations addressed by game field, reel and line index: show or hide an icon, change
 * its draw id, or start an animation that returns a token to poll.
 */
namespace BRITEVEX.AnimationBuilder.Contracts
{
    public interface IReelEngine
    {
        void SetIconVisibility(int gameFieldIndex, int reelIndex, int lineIndex, bool isVisible);

        void SetIconDrawId(int gameFieldIndex, int reelIndex, int lineIndex, int iconDrawId);

        IExecutionToken PlayIconAnimation(int gameFieldIndex, int reelIndex, int lineIndex, string animationName = "");
    }
}
