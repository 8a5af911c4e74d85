/*
 * Power-up state for a mission: whether it is available, its base and active multipliers, total
 * duration and seconds left.
 */
#pragma warning disable 1591
namespace BRITEVEX.Adventures.API.Dto.FullInfo
{
    public class AdventuresPowerUpDto
    {
        public bool available;
        public double multiplier;
        public double activeMultiplier;
        public int durationSec;
        public int timeLeftSec;
    }
}
#pragma warning restore 1591
