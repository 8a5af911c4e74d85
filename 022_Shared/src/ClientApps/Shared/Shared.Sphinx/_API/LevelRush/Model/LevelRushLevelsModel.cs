/*
 * Immutable set of three levels for a level rush challenge: where it starts, where the user is
 * now, and where it finishes.
 */
namespace BRITEVEX.LevelRush.API.Model
{
    public class LevelRushLevelsModel
    {
        public readonly int StartLevel;
        public readonly int CurrentLevel;
        public readonly int FinishLevel;

        public LevelRushLevelsModel(int startLevel, int currentLevel, int finishLevel)
        {
            StartLevel = startLevel;
            CurrentLevel = currentLevel;
            FinishLevel = finishLevel;
        }
    }
}
