/*
 * Answers whether a game feature is unlocked, at which level, and which feature to show for a
 * level; the unlock level is a long while the input level is an int.
 */
using SM.Segmentation.API;

namespace BRITEVEX.Contracts.Segments
{
    public interface IUnlockFeatureChecker
    {
        bool IsFeatureUnlock(GameFeature id);
        long GetUnlockLevel(GameFeature id);
        GameFeature GetUnlockFeatureToShow(int level);
    }
}
