/*
 * Pairs a band type with an integer multiplier for the intro.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame33
{
    public class IntroResult
    {
        public BandType BandType;
        public int Multiplier;
    }
}
