/*
 * Immutable star dice state holding the seconds until expiry; Empty is a shared instance with zero
 * seconds.
 */
namespace BRITEVEX.TimeBonuses.API.Model.StarDiceBonus.Info
{
    public class StarDiceInfoModel
    {
        public readonly long TimeToExpirationInSec;

        public StarDiceInfoModel(long timeToExpirationInSec)
        {
            TimeToExpirationInSec = timeToExpirationInSec;
        }

        public static readonly StarDiceInfoModel Empty = new StarDiceInfoModel(0);
    }
}
