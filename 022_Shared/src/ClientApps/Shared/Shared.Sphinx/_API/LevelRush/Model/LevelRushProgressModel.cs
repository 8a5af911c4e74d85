/*
 * Immutable wrapper for one float holding level rush progress.
 */
namespace BRITEVEX.LevelRush.API.Model
{
    public class LevelRushProgressModel
    {
        public readonly float Progress;

        public LevelRushProgressModel(float progress)
        {
            Progress = progress;
        }
    }
}
