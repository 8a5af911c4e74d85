namespace BRITEVEX.GameNRE.Model
{
    // The player's level in the NRE server's spin and start answers.
    public class NreUserLevel
    {
        public int level;
        public long nextLevelExperience;
        public long prevLevelExperience;
    }
}
