/*
 * Exposes a jagged reel table and an integer height per reel, both read-only.
 */
namespace ReelsEngine.BaseGame.Config
{
    public interface IStaticConfig
    {
        int[][] SpinedReels { get; }
        int[] ReelsHeight { get; }
    }
}
