/*
 * User level number plus experience values for the previous and next levels.
 */
namespace BRITEVEX.GameNRE.Model
{
    public class NreUserLevel
    {
        public int level;
        public long nextLevelExperience;
        public long prevLevelExperience;
    }
}
