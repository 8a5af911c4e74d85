namespace BRITEVEX.AnimationBuilder.Contracts
{
    /// <summary>
    /// What an animation built from data does to the icons standing on the reels of a game field.
    /// </summary>
    public interface IReelEngine
    {
        void SetIconVisibility(int gameFieldIndex, int reelIndex, int lineIndex, bool isVisible);

        void SetIconDrawId(int gameFieldIndex, int reelIndex, int lineIndex, int iconDrawId);

        /// <summary>Plays the icon's animation; the token turns ready once it has played.</summary>
        IExecutionToken PlayIconAnimation(int gameFieldIndex, int reelIndex, int lineIndex, string animationName = "");
    }
}
